using System;

namespace PelviTec.Common.Model
{
    /// <summary>
    /// Un comprobante de una pagina de la API (nombres JSON en camel case); las llaves Path*Amazon
    /// son las que se envian como keyNameAWS para descargar el XML y los PDF
    /// </summary>
    public class ResponseComprobanteMetadata
    {
        public string UUID { get; set; }
        public string Version { get; set; }
        public DateTime FechaEmision { get; set; }
        public DateTime FechaCertificacion { get; set; }
        public string RFCEmisor { get; set; }
        public string RazonSocialEmisor { get; set; }
        public string RFCReceptor { get; set; }
        public string RazonSocialReceptor { get; set; }
        public string Estatus { get; set; }
        public string TipoComprobante { get; set; }
        public string Movimiento { get; set; }
        public string Serie { get; set; }
        public string Folio { get; set; }
        public double Total { get; set; }
        public DateTime? FechaCancelacion { get; set; }
        public string PathXMLAmazon { get; set; }
        public string PathPDFAmazon { get; set; }
        public string PathPDFAcuseAmazon { get; set; }
        public bool Metadata { get; set; }
    }
}
