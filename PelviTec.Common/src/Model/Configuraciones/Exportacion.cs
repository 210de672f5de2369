namespace PelviTec.Common.Model.Configuraciones
{
    /// <summary>
    /// Exportacion de archivos; NombresUsados y CarpetasUsadas son listas separadas por comas
    /// </summary>
    public class Exportacion
    {
        public bool IsExportacion { get; set; }
        public bool IsRenombrarArchivo { get; set; }
        public bool IsMesesOrdenamiento { get; set; }
        public string NombresUsados { get; set; }
        public string CarpetasUsadas { get; set; }
        public string PathFull { get; set; }
        public string PathBase { get; set; }
    }
}
