using System;

namespace PelviTec.Common.Model.Configuraciones
{
    /// <summary>
    /// Periodo y archivos de la sincronizacion; RepetirSincronizacion son minutos en texto
    /// </summary>
    public class Tarea
    {
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFinal { get; set; }
        public bool IsPDFXML { get; set; }
        public bool IsPDFAcuse { get; set; }
        public bool IsPDFXMLAcuse { get; set; }
        public bool IsOcultar { get; set; }
        public string RepetirSincronizacion { get; set; }
    }
}
