/*
 * Builds ParametrosConsultaComprobantes date ranges for comprobante queries in four ways: from the
 * configured task dates, from 1 January of the current year to now, from a DateUtil-computed start
 * to now, or from a start date the caller gives. Each method creates a new object, and the class
 * keeps no state between calls. Some variants also write the chosen dates to Serilog's static Log.
 */
using System;
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Utilerias;
using PelviTec.Common.Model.Parametros;
using PelviTec.Common.Model.Configuraciones;
using System.Threading.Tasks;
using Serilog;

namespace PelviTec.Core.Fabricas.Consultas
{
    public class ConsultaFactory
    {
        /// <summary>
        /// Copies the task's start and end dates from the configuration. With a null configuration
        /// it returns default(ParametrosConsultaComprobantes) and logs nothing. A non-null
        /// configuration whose Tarea is null throws NullReferenceException when Tarea is read.
        /// </summary>
        public ParametrosConsultaComprobantes newParametrosConsultaComprobantesAnoFiscalHastaActual(Configuracion configuracion)
        {
            ParametrosConsultaComprobantes parametrosConsultaComprobantes = default(ParametrosConsultaComprobantes);
            if (configuracion != null)
            {
                parametrosConsultaComprobantes = new ParametrosConsultaComprobantes
                {
                    FechaInicial = configuracion.Tarea.FechaInicio,
                    FechaFinal = configuracion.Tarea.FechaFinal,
                };
                Log.Information($"Fecha inicio: {parametrosConsultaComprobantes.FechaInicial}");
                Log.Information($"Fecha final: {parametrosConsultaComprobantes.FechaFinal}");
            }
            return parametrosConsultaComprobantes;
        }
        /// <summary>
        /// Nothing is logged here. Example: when the clock reads any moment of year Y, FechaInicial
        /// is midnight of 1 January Y and FechaFinal is that same moment.
        /// </summary>
        public ParametrosConsultaComprobantes newParametrosConsultaTotalComprobantesAnoFiscalHastaActual()
        {
            return new ParametrosConsultaComprobantes
            {
                FechaInicial = new DateTime(DateTime.Now.Year, 1, 1),
                FechaFinal = DateTime.Now,
            };
        }
        /// <summary>
        /// The start date comes from DateUtil for the range type parsed from the integer 3, and the
        /// end is the current time. ParametrosConsultaComprobantesTresDiasAtrasConteo builds the
        /// same range without logging it.
        /// </summary>
        public ParametrosConsultaComprobantes newParametrosConsultaComprobantesTresDiasAtras()
        {
            ParametrosConsultaComprobantes parametrosConsultaComprobantes = new ParametrosConsultaComprobantes
            {
                FechaInicial = DateUtil.getFechaInicialTipoRangoFechaBusquedaCFDIAtras(ParseTipoRangoFechaBusquedaCFDI.parseIntToEnum(3)),
                FechaFinal = DateTime.Now,
            };
            Log.Information($"Fecha inicio: {parametrosConsultaComprobantes.FechaInicial}");
            Log.Information($"Fecha final: {parametrosConsultaComprobantes.FechaFinal}");
            return parametrosConsultaComprobantes;
        }
        public ParametrosConsultaComprobantes ParametrosConsultaComprobantesTresDiasAtrasConteo()
        {
            return new ParametrosConsultaComprobantes
            {
                FechaInicial = DateUtil.getFechaInicialTipoRangoFechaBusquedaCFDIAtras(ParseTipoRangoFechaBusquedaCFDI.parseIntToEnum(3)),
                FechaFinal = DateTime.Now,
            };
        }
        /// <summary>
        /// Logs a warning that names the new start date, then waits 5000 ms before logging both
        /// dates and returning. FechaFinal is read from the clock before that wait, so it is about
        /// five seconds older than the moment the method returns.
        /// </summary>
        public async Task<ParametrosConsultaComprobantes> newParametrosConsultaComprobantesFechaInicial(DateTime fechaInicial)
        {
            ParametrosConsultaComprobantes parametros = new ParametrosConsultaComprobantes
            {
                FechaInicial = fechaInicial,
                FechaFinal = DateTime.Now
            };
            Log.Warning(" Se entró a modificar la fecha " + $"inicial por inactividad, nueva fecha {fechaInicial}");
            await Task.Delay(5000);
            Log.Information($"Fecha inicio: {parametros.FechaInicial}");
            Log.Information($"Fecha final: {parametros.FechaFinal}");
            return parametros;
        }
    }
}
