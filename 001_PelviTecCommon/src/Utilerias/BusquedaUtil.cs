using PelviTec.Common.Entidades;
using PelviTec.Common.Model.Parametros;
using SqlKata;
using System;

namespace PelviTec.Common.Utilerias
{
    public class BusquedaUtil
    {
        public static Query busquedaSlow(Query queryFactory, ComprobanteMetadata consultas, ParametrosBusquedaComprobante parametrosBusquedaSQL)
        {
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.UUID))
            {
                queryFactory.WhereStarts("UUID", parametrosBusquedaSQL.UUID, false);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.RFCEmisor))
            {
                queryFactory.WhereStarts("RFCEmisor", parametrosBusquedaSQL.RFCEmisor, false);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.TipoComprobante))
            {
                queryFactory.WhereStarts("TipoComprobante", parametrosBusquedaSQL.TipoComprobante, false);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.RFCReceptor))
            {
                queryFactory.WhereStarts("RFCReceptor", parametrosBusquedaSQL.RFCReceptor, false);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Version))
            {
                parametrosBusquedaSQL.Version = parametrosBusquedaSQL.Version == "TODOS" ? "" : parametrosBusquedaSQL.Version;
                queryFactory.WhereStarts("Version", parametrosBusquedaSQL.Version, false);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Serie))
            {
                queryFactory.WhereStarts("Serie", parametrosBusquedaSQL.Serie, false);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Estatus))
            {
                parametrosBusquedaSQL.Estatus = parametrosBusquedaSQL.Estatus == "TODOS" ? "" : parametrosBusquedaSQL.Estatus;
                queryFactory.WhereStarts("Estatus", parametrosBusquedaSQL.Estatus, false);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Movimiento))
            {
                parametrosBusquedaSQL.Movimiento = parametrosBusquedaSQL.Movimiento == "TODOS" ? "" : parametrosBusquedaSQL.Movimiento;
                queryFactory.WhereStarts("Movimiento", parametrosBusquedaSQL.Movimiento, false);
            }
            // The range covers whole days: from midnight of FechaDesde through 23:59:59 of
            // FechaHasta, so a single day matches when both dates are equal.
            if (parametrosBusquedaSQL.isFecha)
            {
                queryFactory.WhereBetween("FechaEmision", parametrosBusquedaSQL.FechaDesde.Date.AddHours(0).AddMinutes(0).AddSeconds(0), parametrosBusquedaSQL.FechaHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59));
            }
            return queryFactory;
        }
    }
}
