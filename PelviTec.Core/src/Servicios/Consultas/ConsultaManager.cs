/*
 * Runs one synchronisation. It loads the first stored credential and API key, logs in and saves
 * the new token, and records a Consulta for the period. It then walks the API's pages of vouchers,
 * adding new ones and downloading their files, or updating ones already stored. Every collaborator
 * is built from the same Configuracion, and the login token is reused for all pages and downloads.
 * The Consulta status goes to PROCESANDO before paging and ends as COMPLETADO or FALLO; an
 * exception during login or while recording the Consulta is not caught here.
 */
using AutoMapper;
using PelviTec.Common.Contractos.Core.Servicios.Comunicacion;
using PelviTec.Common.Contractos.Core.Servicios.Consultas;
using PelviTec.Common.Contractos.Servicios.Persistencia;
using PelviTec.Common.Contractos.Servicios.Persistencia.Base;
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros;
using PelviTec.Core.Fabricas.Manejadores;
using PelviTec.Core.Manejadores.Descargar;
using PelviTec.Core.Servicios.Comunicaciones;
using PelviTec.Core.Servicios.Persistencia;
using PelviTec.Core.Servicios.Persistencia.Comprobantes;
using PelviTec.Core.Servicios.Persistencia.Credencial;
using PelviTec.Core.Servicios.Persistencia.Empresa;
using Serilog;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelviTec.Core.Servicios.Consultas
{
    /// <summary>
    /// Sincronizacion: inicia sesion con la credencial guardada, lee las paginas de comprobantes
    /// del periodo, guarda los nuevos y descarga sus archivos
    /// </summary>
    public class ConsultaManager : IConsultaManager
    {
        private readonly ICredencialService _credencialService;
        private readonly IApikeyService _apikeyService;
        private readonly IConsultaService _consultaService;
        private readonly IComprobanteService _comprobanteService;
        private readonly IEmpresaService _empresaService;
        private readonly ILoginHttpService _loginHttpService;
        private readonly IComprobantesHttpService _comprobantesHttpService;
        private readonly ParametrosConsultaComprobantesFactory _parametrosFactory;
        private readonly DescargarHandler _descargarHandler;
        private readonly IMapper _mapper;

        public ConsultaManager(Configuracion configuracion)
        {
            _credencialService = new CredencialService(configuracion);
            _apikeyService = new ApikeyService(configuracion);
            _consultaService = new ConsultaService(configuracion);
            _comprobanteService = new ComprobanteService(configuracion);
            _empresaService = new EmpresaService(configuracion);
            _loginHttpService = new LoginHttpService(configuracion);
            _comprobantesHttpService = new ComprobantesHttpService(configuracion);
            _parametrosFactory = new ParametrosConsultaComprobantesFactory(configuracion);
            _descargarHandler = new DescargarHandler(configuracion);
            // IdComprobanteMetadata and FechaCreacion have no source in the API item and are set
            // in guardarAsync; the Storage paths stay null.
            _mapper = new MapperConfiguration(cfg => cfg.CreateMap<ResponseComprobanteMetadata, ComprobanteMetadataModel>()).CreateMapper();
        }

        public async Task consultarAsync()
        {
            var credencial = await _credencialService.getFirstAsync();
            // Without a credential the method returns before logging in or recording anything.
            if (credencial == null)
            {
                Log.Error("No hay credencial guardada para iniciar sesión");
                return;
            }
            // A stored API key is optional; with none, Apikey is null and the login still
            // proceeds.
            credencial.Apikey = (await _apikeyService.getFirstAsync())?.ApiKey;

            var login = await _loginHttpService.enviarAsync(credencial);
            credencial.Token = login.getToken();
            credencial.FechaExpiracion = login.getFechaExpiracion();
            // The token is saved before any page is requested, so it stays stored even if paging
            // later fails.
            await _credencialService.updateAsync(credencial);

            var parametros = await _parametrosFactory.newParametrosConsultaComprobanteAsync();
            var consulta = new ConsultaModel
            {
                IdConsulta = Guid.NewGuid().ToString(),
                FechaInicial = parametros.FechaInicial,
                FechaFinal = parametros.FechaFinal,
                Usuario = credencial.Email,
                FechaSolicitado = DateTime.Now
            };
            // The Consulta is added first and then moved to PROCESANDO in a separate update.
            await _consultaService.addAsync(consulta);
            await _consultaService.updateTipoEstatusConsultaAsync(consulta.IdConsulta, TipoEstatusConsulta.PROCESANDO);

            // Only paging, saving and downloading sit inside the try; any exception here marks the
            // Consulta as FALLO and stops the run, while vouchers already saved are kept.
            try
            {
                var empresas = await _empresaService.getAllAsync();
                int pagina = 1;
                // Page numbers start at 1.
                var comprobantes = await _comprobantesHttpService.enviarAsync(parametros, credencial.Token, pagina);
                // Each pass stores the items of the current response, then asks that same response
                // object to load the next page, which isUltimaPagina then checks.
                while (!comprobantes.isUltimaPagina())
                {
                    foreach (var comprobante in comprobantes.getResponseComprobanteMetadata())
                    {
                        // Items are awaited one by one, so saves and downloads run in sequence.
                        await guardarAsync(_mapper.Map<ComprobanteMetadataModel>(comprobante), credencial.Token, empresas);
                    }
                    // The increment happens before the call, so after page 1 the request asks for
                    // page 2.
                    await comprobantes.enviarAsync(credencial.Token, ++pagina);
                }
                await _consultaService.updateTipoEstatusConsultaAsync(consulta.IdConsulta, TipoEstatusConsulta.COMPLETADO);
                Log.Information("Sincronización completada");
            }
            catch (Exception ex)
            {
                Log.Error(ex, ex.Message);
                // If this status update throws, the exception leaves consultarAsync.
                await _consultaService.updateTipoEstatusConsultaAsync(consulta.IdConsulta, TipoEstatusConsulta.FALLO);
            }
        }

        /// <summary>
        /// Un comprobante nuevo se guarda y se descargan sus archivos; uno ya guardado solo
        /// actualiza su metadata y conserva su fecha de creacion
        /// </summary>
        private async Task guardarAsync(ComprobanteMetadataModel comprobante, string token, IEnumerable<EmpresaModel> empresas)
        {
            // Existence is checked by UUID; an existing voucher takes a second read to fetch its
            // stored creation date.
            if (await _comprobanteService.getExistUUIDAsync(comprobante.UUID))
            {
                // The mapped item has no FechaCreacion from the API, so without this copy it would
                // hold DateTime's default value.
                comprobante.FechaCreacion = (await _comprobanteService.getAsync(comprobante.UUID)).FechaCreacion;
                // Updated vouchers return here and are not downloaded again.
                await _comprobanteService.updateAsync(comprobante);
                return;
            }
            // New rows get a fresh GUID as their id, separate from the voucher's UUID.
            comprobante.IdComprobanteMetadata = Guid.NewGuid().ToString();
            comprobante.FechaCreacion = DateTime.Now;
            await _comprobanteService.addAsync(comprobante);
            Log.Information("Comprobante guardado: " + comprobante.UUID);
            // Files are downloaded only after the row is added, using the login token, and the
            // company list goes to the handler as given.
            await _descargarHandler.handlerAsync(new ParametrosDescarga
            {
                ComprobanteMetadataModel = comprobante,
                UUID = comprobante.UUID,
                UriXML = comprobante.PathXMLAmazon,
                UriPDF = comprobante.PathPDFAmazon,
                UriPDF_Acuse = comprobante.PathPDFAcuseAmazon,
                Token = token
            }, empresas);
        }
    }
}
