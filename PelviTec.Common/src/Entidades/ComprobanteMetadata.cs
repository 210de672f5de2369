using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace PelviTec.Common.Entidades
{
    /// <summary>
    /// Model para la entidad Comprobantes
    /// </summary>
    [Table("ComprobanteMetadata")]
    public class ComprobanteMetadata
    {

        /// <summary>
        /// IdComprobanteMetadata Nativo
        /// </summary>
        public string IdComprobanteMetadata { get; set; }

        /// <summary>
        /// UUID
        /// </summary>
        public string UUID { get; set; }

        /// <summary>
        /// Version del CFDI
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Fecha Emision del CFDI
        /// </summary>
        public DateTime FechaEmision { get; set; }

        /// <summary>
        /// Fecha Certificacion del CFDI
        /// </summary>
        public DateTime FechaCertificacion { get; set; }

        /// <summary>
        /// RFC de la parte emisora del CFDI
        /// </summary>
        public string RFCEmisor { get; set; }

        /// <summary>
        /// Nombre completo de la parte emisora del CFDI
        /// </summary>
        public string RazonSocialEmisor { get; set; }

        /// <summary>
        /// RFC de la parte receptora del CFDI
        /// </summary>
        public string RFCReceptor { get; set; }

        /// <summary>
        /// Nombre completo de la parte receptora del CFDI
        /// </summary>
        public string RazonSocialReceptor { get; set; }
        /// <summary>
        /// Estatus del CFDI
        /// </summary>
        public string Estatus { get; set; }

        /// <summary>
        /// Tipo del CFDI (Ingreso, Egreso, Traslado)
        /// </summary>
        public string TipoComprobante { get; set; }

        /// <summary>
        /// Si el CFDI es Emitida o Recibida
        /// </summary>
        public string Movimiento { get; set; }

        /// <summary>
        /// Serie del CFDI
        /// </summary>
        public string Serie { get; set; }

        /// <summary>
        /// Folio del CFDI
        /// </summary>
        public string Folio { get; set; }

        /// <summary>
        /// Monto total del CFDI
        /// </summary>
        public double Total { get; set; }


        /// <summary>
        /// Fecha de Cancelacion del CFDI
        /// </summary>
        public DateTime? FechaCancelacion   { get; set; }

        /// <summary>
        /// Fecha de Creacion de registro en la base de datos
        /// </summary>
        public DateTime FechaCreacion { get; set; }


        /// <summary>
        /// Ruta del XML en Amazon
        /// </summary>
        public string PathXMLAmazon { get; set; }

        /// <summary>
        /// Ruta del PDF en Amazon
        /// </summary>
        public string PathPDFAmazon { get; set; }

        /// <summary>
        /// Ruta del PDF del Acuse en Amazon
        /// </summary>
        public string PathPDFAcuseAmazon { get; set; }

        /// <summary>
        /// Ruta del XML del hosting
        /// </summary>
        public string PathXMLStorage { get; set; }

        /// <summary>
        /// Ruta del PDF del hosting
        /// </summary>
        public string PathPDFStorage { get; set; }

        /// <summary>
        /// Ruta del PDF del Acuse del Hosting
        /// </summary>
        public string PathPDFAcuseStorage { get; set; }

        /// <summary>
        /// Metadata completa del CFDI
        /// </summary>
        public Boolean Metadata { get; set; }

    }
}
