using System;

namespace PelviTec.Common.Model.Parametros
{
    /// <summary>
    /// Periodo de la consulta de comprobantes a la API
    /// </summary>
    public class ParametrosConsultaComprobantes
    {
        public DateTime FechaInicial { get; set; }
        public DateTime FechaFinal { get; set; }
    }
}
