/*
 * Chooses the date range for the next comprobante query based on the first stored consulta. With
 * no stored consulta it uses the configured task dates. Otherwise FechaEjecucion is given the last
 * request date and decides between an inactivity-adjusted start and the DateUtil-based range.
 * ConsultaFactory builds each of these results.
 */
using PelviTec.Common.Contractos.Servicios.Persistencia;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros;
using PelviTec.Common.Utilerias;
using PelviTec.Core.Fabricas.Consultas;
using PelviTec.Core.Servicios.Persistencia;
using System;
using System.Threading.Tasks;

namespace PelviTec.Core.Fabricas.Manejadores
{
    public class ParametrosConsultaComprobantesFactory
    {
        private readonly ConsultaFactory _consultaFactory;
        private readonly Configuracion _configuracion;
        private IConsultaService _consultaService;
        public ParametrosConsultaComprobantesFactory(Configuracion configuracion)
        {
            _consultaFactory = new ConsultaFactory();
            _configuracion = configuracion;
            // The ConsultaService is created here with the same configuration and a null second
            // argument, and this factory keeps it for its whole lifetime.
            _consultaService = new ConsultaService(configuracion, null);
        }
        public async Task<ParametrosConsultaComprobantes> newParametrosConsultaComprobanteAsync()
        {
            var parametrosConsultaComprobantes = default(ParametrosConsultaComprobantes);

            // A null result from getFirstAsync is what sends the flow to the configured range
            // below.
            var consulta = await _consultaService.getFirstAsync();
            if (consulta != null)
            {
                DateTime ultimaFechaConsulta = consulta.FechaSolicitado;
                var fecha = new FechaEjecucion();
                // This call must finish before IsInactivo and NuevaFechaInicial are read, because
                // the branch that follows depends on both values.
                await fecha.ultimaFechaEjecucionAsync(ultimaFechaConsulta);
                if (fecha.IsInactivo)
                {
                    parametrosConsultaComprobantes = await _consultaFactory.newParametrosConsultaComprobantesFechaInicial(fecha.NuevaFechaInicial);
                }
                else
                {
                    parametrosConsultaComprobantes = _consultaFactory.newParametrosConsultaComprobantesTresDiasAtras();
                }
            }
            else
            {
                // If _configuracion is null, this path returns
                // default(ParametrosConsultaComprobantes).
                parametrosConsultaComprobantes = _consultaFactory.newParametrosConsultaComprobantesAnoFiscalHastaActual(_configuracion);
            }
            return parametrosConsultaComprobantes;
        }
    }
}
