/*
 * Records one synchronisation run: its period, who requested it and when, and its status as the
 * run advances.
 */
using PelviTec.Common.Enumeradores;
using System;

namespace PelviTec.Common.Model
{
    /// <summary>
    /// Modelo de la entidad Consulta
    /// </summary>
    public class ConsultaModel
    {
        public string IdConsulta { get; set; }
        public DateTime FechaInicial { get; set; }
        public DateTime FechaFinal { get; set; }
        public string Usuario { get; set; }
        /// <summary>
        /// ConsultaManager sets this to PROCESANDO, then to COMPLETADO or FALLO.
        /// </summary>
        public TipoEstatusConsulta TipoEstatusConsulta { get; set; }
        public DateTime FechaSolicitado { get; set; }
    }
}
