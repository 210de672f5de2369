/*
 * Holds search criteria for stored vouchers: one free-text term, or a set of per-field filters
 * plus an optional date range.
 */
using System;

namespace PelviTec.Common.Model.Parametros
{
    /// <summary>
    /// Criterios de busqueda de comprobantes: texto libre (BusquedaAutomatica) o avanzada
    /// </summary>
    public class ParametrosBusquedaComprobante
    {
        public string UUID { get; set; }
        public string RFCEmisor { get; set; }
        public string RazonSocialEmisor { get; set; }
        public string RFCReceptor { get; set; }
        public string RazonSocialReceptor { get; set; }
        public string TipoComprobante { get; set; }
        public string Version { get; set; }
        public string Serie { get; set; }
        public string Estatus { get; set; }
        public string Movimiento { get; set; }
        public bool isFecha { get; set; }
        /// <summary>
        /// FechaDesde and FechaHasta are not nullable, so an unset range reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime FechaDesde { get; set; }
        public DateTime FechaHasta { get; set; }
        public string BusquedaAutomatica { get; set; }
        public bool BusquedaAvanzada { get; set; }
    }
}
