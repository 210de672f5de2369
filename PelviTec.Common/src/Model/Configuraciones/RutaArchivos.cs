namespace PelviTec.Common.Model.Configuraciones
{
    /// <summary>
    /// Carpetas de la base de datos, los logs y las descargas
    /// </summary>
    public class RutaArchivos
    {
        public string RutaBD { get; set; }
        public string RutaLogs { get; set; }
        public string RutaDatos { get; set; }
        public bool IsCambiarRutaBaseDatos { get; set; }
    }
}
