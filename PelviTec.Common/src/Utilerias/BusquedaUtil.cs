/*
 * Narrows a SqlKata query of invoice records by whichever search fields were filled in. Each
 * non-blank text field adds a case-insensitive starts-with condition on the column of the same
 * name. The isFecha flag adds an inclusive whole-day range on FechaEmision. SqlKata joins the
 * conditions with AND, and the same query object is changed and returned.
 */
using PelviTec.Common.Entidades;
using PelviTec.Common.Model.Parametros;
using SqlKata;
using System;

namespace PelviTec.Common.Utilerias
{
    public class BusquedaUtil
    {
        /// <summary>
        /// Null, empty or whitespace fields add nothing, so with every text field blank and isFecha
        /// false the query comes back unchanged.
        /// </summary>
        public static Query busquedaSlow(Query query, ComprobanteMetadata consultas, ParametrosBusquedaComprobante parametrosBusquedaSQL)
        {
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.UUID))
            {
                // The third argument false makes the match case-insensitive, so "ab12" matches any
                // stored UUID beginning with "AB12".
                query.WhereStarts("UUID", parametrosBusquedaSQL.UUID, false);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.RFCEmisor))
            {
                query.WhereStarts("RFCEmisor", parametrosBusquedaSQL.RFCEmisor, false);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.TipoComprobante))
            {
                query.WhereStarts("TipoComprobante", parametrosBusquedaSQL.TipoComprobante, false);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.RFCReceptor))
            {
                query.WhereStarts("RFCReceptor", parametrosBusquedaSQL.RFCReceptor, false);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Version))
            {
                parametrosBusquedaSQL.Version = parametrosBusquedaSQL.Version == "TODOS" ? "" : parametrosBusquedaSQL.Version;
                query.WhereStarts("Version", parametrosBusquedaSQL.Version, false);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Serie))
            {
                query.WhereStarts("Serie", parametrosBusquedaSQL.Serie, false);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Estatus))
            {
                parametrosBusquedaSQL.Estatus = parametrosBusquedaSQL.Estatus == "TODOS" ? "" : parametrosBusquedaSQL.Estatus;
                query.WhereStarts("Estatus", parametrosBusquedaSQL.Estatus, false);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Movimiento))
            {
                parametrosBusquedaSQL.Movimiento = parametrosBusquedaSQL.Movimiento == "TODOS" ? "" : parametrosBusquedaSQL.Movimiento;
                query.WhereStarts("Movimiento", parametrosBusquedaSQL.Movimiento, false);
            }
            // The range covers whole days: from midnight of FechaDesde through 23:59:59 of
            // FechaHasta, so a single day matches when both dates are equal.
            if (parametrosBusquedaSQL.isFecha)
            {
                query.WhereBetween("FechaEmision", parametrosBusquedaSQL.FechaDesde.Date.AddHours(0).AddMinutes(0).AddSeconds(0), parametrosBusquedaSQL.FechaHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59));
            }
            return query;
        }
    }
}
