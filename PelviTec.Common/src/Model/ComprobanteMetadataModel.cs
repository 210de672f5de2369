/*
 * Carries one voucher's metadata between the API, the database and the download step.
 * ConsultaManager fills it from ResponseComprobanteMetadata by matching property names, then sets
 * the id and the creation date itself.
 */
using System;

namespace PelviTec.Common.Model
{
    /// <summary>
    /// Modelo de la entidad ComprobanteMetadata
    /// </summary>
    public class ComprobanteMetadataModel
    {
        public string IdComprobanteMetadata { get; set; }
        /// <summary>
        /// UUID is the key ConsultaManager uses to choose between adding and updating a voucher.
        /// </summary>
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
        /// <summary>
        /// Copied from the stored row on updates; set to DateTime.Now only when the voucher is
        /// first added.
        /// </summary>
        public DateTime FechaCreacion { get; set; }
        /// <summary>
        /// The Amazon paths come from the API and are handed to the download step as UriXML, UriPDF
        /// and UriPDF_Acuse.
        /// </summary>
        public string PathXMLAmazon { get; set; }
        public string PathPDFAmazon { get; set; }
        public string PathPDFAcuseAmazon { get; set; }
        public string PathXMLStorage { get; set; }
        public string PathPDFStorage { get; set; }
        public string PathPDFAcuseStorage { get; set; }
        public bool Metadata { get; set; }
    }
}
