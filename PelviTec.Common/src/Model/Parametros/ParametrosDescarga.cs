namespace PelviTec.Common.Model.Parametros
{
    /// <summary>
    /// Datos para descargar el XML y los PDF de un comprobante
    /// </summary>
    public class ParametrosDescarga
    {
        public ComprobanteMetadataModel ComprobanteMetadataModel { get; set; }
        public string UUID { get; set; }
        public string UriXML { get; set; }
        public string UriPDF { get; set; }
        public string UriPDF_Acuse { get; set; }
        public string Token { get; set; }
    }
}
