namespace PelviTec.Common.Model.Parametros
{
    /// <summary>
    /// Filtros de la bitacora
    /// </summary>
    public class ParametrosBusquedaLog
    {
        public string TipoEvento { get; set; }
        public string RFC { get; set; }
        public string Fecha { get; set; }
    }
}
