/*
 * Bundles a voucher's identifying fields with the whole Configuracion and the known companies, so
 * export naming code needs only this object.
 */
using PelviTec.Common.Model.Configuraciones;
using System;
using System.Collections.Generic;

namespace PelviTec.Common.Model.Parametros
{
    /// <summary>
    /// Datos de un comprobante para formar sus carpetas y nombres de exportacion
    /// </summary>
    public class ParametrosExportacionMasiva
    {
        /// <summary>
        /// The whole configuration comes along, including Exportacion and its comma-separated
        /// NombresUsados and CarpetasUsadas text.
        /// </summary>
        public Configuracion Configuracion { get; set; }
        public string UUID { get; set; }
        public string RFCEmisor { get; set; }
        public string RFCReceptor { get; set; }
        public string RazonSocialEmisor { get; set; }
        public string RazonSocialReceptor { get; set; }
        public string Serie { get; set; }
        public string Folio { get; set; }
        public string TipoComprobante { get; set; }
        public string Estatus { get; set; }
        public string Movimiento { get; set; }
        public DateTime FechaEmision { get; set; }
        public IEnumerable<EmpresaModel> ListaEmpresa { get; set; }
        /// <summary>
        /// Nombres and Carpetas are arrays, unlike the comma-separated text held in Exportacion.
        /// </summary>
        public string[] Nombres { get; set; }
        public string[] Carpetas { get; set; }
        /// <summary>
        /// These Storage paths match those in ComprobanteMetadataModel; the Amazon paths are not
        /// carried here.
        /// </summary>
        public string PathXMLStorage { get; set; }
        public string PathPDFStorage { get; set; }
        public string PathPDFAcuseStorage { get; set; }
    }
}
