/*
 * Tests persistence on SQLite bases, each created and migrated in its own temporary folder by
 * Entorno.ConfiguracionSqlite. Comprobante builds a metadata record. GuardarYBuscarComprobantes
 * and AdministrarEmpresas are internal so another database test can run the same checks, as
 * MySqlTests does with the first one. The tests cover comprobantes, empresas, credentials and
 * api-keys, and consultas.
 */
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros;
using PelviTec.Core.Servicios.Persistencia;
using PelviTec.Core.Servicios.Persistencia.Comprobantes;
using PelviTec.Core.Servicios.Persistencia.Credencial;
using PelviTec.Core.Servicios.Persistencia.Empresa;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace PelviTec.Tests
{
    public class PersistenciaTests
    {
        /// <summary>
        /// Each call makes a new IdComprobanteMetadata. Storage paths are left unset, and only the
        /// Amazon XML key is filled.
        /// </summary>
        internal static ComprobanteMetadataModel Comprobante(string uuid, string rfcEmisor, DateTime fechaEmision, string estatus = "VIGENTE")
        {
            return new ComprobanteMetadataModel
            {
                IdComprobanteMetadata = Guid.NewGuid().ToString(),
                UUID = uuid,
                Version = "4.0",
                FechaEmision = fechaEmision,
                FechaCertificacion = fechaEmision,
                RFCEmisor = rfcEmisor,
                RazonSocialEmisor = "Emisor " + rfcEmisor,
                RFCReceptor = "XAXX010101000",
                RazonSocialReceptor = "Publico en general",
                Estatus = estatus,
                TipoComprobante = "I",
                Movimiento = "Emitido",
                Serie = "A",
                Folio = "1",
                Total = 116,
                FechaCreacion = fechaEmision,
                PathXMLAmazon = "xml/" + uuid + ".xml"
            };
        }

        /// <summary>
        /// Expects an empty base, since the counts below assume only these three records.
        /// </summary>
        internal static async Task GuardarYBuscarComprobantes(Configuracion configuracion)
        {
            var servicio = new ComprobanteService(configuracion);
            Assert.True(await servicio.addAsync(Comprobante("UUID-1", "AAA010101AAA", new DateTime(2026, 2, 10))));
            Assert.True(await servicio.addAsync(Comprobante("UUID-2", "BBB020202BBB", new DateTime(2026, 3, 5), "CANCELADO")));
            Assert.True(await servicio.addAsync(Comprobante("UUID-3", "AAA010101AAA", new DateTime(2026, 5, 20))));

            Assert.True(await servicio.getExistUUIDAsync("UUID-2"));
            Assert.False(await servicio.getExistUUIDAsync("UUID-9"));
            // "bbb0" finds BBB020202BBB, so the automatic search matches part of a field without
            // regard to case.
            Assert.Equal(new[] { "UUID-2" }, (await servicio.getAllAsync(new ParametrosBusquedaComprobante { BusquedaAutomatica = "bbb0" }, 0, 10)).Select(x => x.UUID));
            // The advanced search also matches partial, lower-case values. Results come newest
            // FechaEmision first: May before February.
            Assert.Equal(new[] { "UUID-3", "UUID-1" }, (await servicio.getAllAsync(new ParametrosBusquedaComprobante { BusquedaAvanzada = true, RFCEmisor = "aaa", Estatus = "vigente" }, 0, 10)).Select(x => x.UUID));
            Assert.Equal(new[] { "UUID-3" }, (await servicio.getAllAsync(new ParametrosBusquedaComprobante { BusquedaAvanzada = true, RFCEmisor = "aaa" }, 0, 1)).Select(x => x.UUID));
            // The two numbers work as offset and count: (0,1) gives the newest match and (1,1) the
            // next one.
            Assert.Equal(new[] { "UUID-1" }, (await servicio.getAllAsync(new ParametrosBusquedaComprobante { BusquedaAvanzada = true, RFCEmisor = "aaa" }, 1, 1)).Select(x => x.UUID));
            // Without paging arguments, every match is returned.
            Assert.Equal(new[] { "UUID-3", "UUID-1" }, (await servicio.getAllAsync(new ParametrosBusquedaComprobante { BusquedaAutomatica = "aaa0" })).Select(x => x.UUID));
            Assert.Equal(3, await servicio.countAsync());
            // With isFecha, the same day as both bounds still includes records from that day.
            Assert.Equal(1, await servicio.countAsync(new ParametrosBusquedaComprobante { BusquedaAvanzada = true, RFCEmisor = "AAA", isFecha = true, FechaDesde = new DateTime(2026, 5, 20), FechaHasta = new DateTime(2026, 5, 20) }));
            // The quick count uses the date range without isFecha, counting February 10 and March
            // 5 but not May 20.
            Assert.Equal(2, await servicio.countAsyncRapido(new ParametrosBusquedaComprobante { FechaDesde = new DateTime(2026, 2, 10), FechaHasta = new DateTime(2026, 3, 5) }));
        }

        [Fact]
        public async Task ComprobantesSeGuardanYSeEncuentran()
        {
            await GuardarYBuscarComprobantes(Entorno.ConfiguracionSqlite());
        }

        [Fact]
        public async Task ComprobantesGuardanSusRutasYSeBorranPorFecha()
        {
            var servicio = new ComprobanteService(Entorno.ConfiguracionSqlite());
            // Each call makes its own temporary SQLite file, so otraBase stays empty while
            // servicio is filled.
            var otraBase = new ComprobanteService(Entorno.ConfiguracionSqlite());
            await servicio.addAsync(Comprobante("UUID-1", "AAA010101AAA", new DateTime(2026, 2, 10)));
            await servicio.addAsync(Comprobante("UUID-2", "AAA010101AAA", new DateTime(2026, 3, 5)));

            Assert.True(await servicio.updateXMLStorageAsync("UUID-1", "/datos/UUID-1.xml"));
            Assert.True(await servicio.updatePDFStorageAsync("UUID-1", "/datos/UUID-1.pdf"));
            Assert.True(await servicio.updatePDFAcuseStorageAsync("UUID-1", "/datos/UUID-1_Acuse.pdf"));
            var guardado = await servicio.getAsync("UUID-1");
            // The three update methods set only their own storage path and leave PathXMLAmazon as
            // it was.
            Assert.Equal(new[] { "/datos/UUID-1.xml", "/datos/UUID-1.pdf", "/datos/UUID-1_Acuse.pdf", "xml/UUID-1.xml" },
                         new[] { guardado.PathXMLStorage, guardado.PathPDFStorage, guardado.PathPDFAcuseStorage, guardado.PathXMLAmazon });

            Assert.True(await servicio.updateAsync(Comprobante("UUID-1", "AAA010101AAA", new DateTime(2026, 2, 10), "CANCELADO")));
            var actualizado = await servicio.getAsync("UUID-1");
            // updateAsync gets a fresh record with a new Id and no storage paths. It changes
            // Estatus but keeps the stored Id and all three storage paths.
            Assert.Equal(new[] { "CANCELADO", guardado.IdComprobanteMetadata, "/datos/UUID-1.xml", "/datos/UUID-1.pdf", "/datos/UUID-1_Acuse.pdf" },
                         new[] { actualizado.Estatus, actualizado.IdComprobanteMetadata, actualizado.PathXMLStorage, actualizado.PathPDFStorage, actualizado.PathPDFAcuseStorage });

            Assert.Equal(0, await otraBase.countAsync());

            // Deleting by a single-day range removes only UUID-2 and leaves UUID-1.
            Assert.True(await servicio.deleteWHereFullAsync(new ParametrosBusquedaComprobante { FechaDesde = new DateTime(2026, 3, 5), FechaHasta = new DateTime(2026, 3, 5) }, 0, 0));
            Assert.Equal(new[] { "UUID-1" }, (await servicio.getAllAsync()).Select(x => x.UUID));
        }

        internal static async Task AdministrarEmpresas(Configuracion configuracion)
        {
            var servicio = new EmpresaService(configuracion);
            Assert.True(await servicio.addAsync(new EmpresaModel { RFC = "AAA010101AAA", RazonSocial = "Empresa Demo" }));
            // A second add with the same RFC still returns true, but the table keeps one empresa.
            Assert.True(await servicio.addAsync(new EmpresaModel { RFC = "AAA010101AAA", RazonSocial = "Repetida" }));
            Assert.Single(await servicio.getAllAsync());

            Assert.True(await servicio.updateAsync(new EmpresaModel { RFC = "AAA010101AAA", RazonSocial = "Empresa Demo SA" }));
            Assert.Equal("Empresa Demo SA", (await servicio.getAsync("AAA010101AAA")).RazonSocial);

            // After delete, getAsync returns null rather than throwing.
            Assert.True(await servicio.deleteAsync(new EmpresaModel { RFC = "AAA010101AAA" }));
            Assert.Null(await servicio.getAsync("AAA010101AAA"));
        }

        [Fact]
        public async Task EmpresasSeAgreganSinRepetirRFC()
        {
            await AdministrarEmpresas(Entorno.ConfiguracionSqlite());
        }

        [Fact]
        public async Task CredencialesYApikeysSeGuardanYActualizan()
        {
            var configuracion = Entorno.ConfiguracionSqlite();
            var credenciales = new CredencialService(configuracion);
            await credenciales.addAsync(new CredencialModel { Email = "uno@example.com", Password = "a", FechaExpiracion = DateTime.Today });
            await credenciales.addAsync(new CredencialModel { Email = "dos@example.com", Password = "c", FechaExpiracion = DateTime.Today });
            await credenciales.addAsync(new CredencialModel { Email = "uno@example.com", Password = "b", FechaExpiracion = DateTime.Today });
            Assert.True(await credenciales.updateTokenAsync("uno@example.com", "token-1"));
            Assert.Equal("c", (await credenciales.getAsync("dos@example.com"))?.Password);
            await credenciales.deleteAsync(new CredencialModel { Email = "dos@example.com" });
            var credencial = Assert.Single(await credenciales.getAllAsync());
            // Adding the same email again keeps one credential with the latest password, "b".
            // getFirstAsync returns the token set by updateTokenAsync.
            Assert.Equal(new[] { "b", "token-1" }, new[] { credencial.Password, (await credenciales.getFirstAsync()).Token });

            var apikeys = new ApikeyService(configuracion);
            // An empty api-key table gives null.
            Assert.Null(await apikeys.getFirstAsync());
            Assert.True(await apikeys.addAsync(new ApikeyModel { Email = "uno@example.com", ApiKey = "clave-1" }));
            Assert.True(await apikeys.updateApiKeyAsync("uno@example.com", "clave-2"));
            Assert.Equal("clave-2", (await apikeys.getFirstAsync()).ApiKey);
        }

        [Fact]
        public async Task ConsultasGuardanSuEstatusYLaPrimeraEsLaMasAntiguaCompletada()
        {
            var servicio = new ConsultaService(Entorno.ConfiguracionSqlite());
            foreach (var (id, dias, estatus) in new[] { ("reciente", -1, TipoEstatusConsulta.COMPLETADO), ("antigua", -5, TipoEstatusConsulta.COMPLETADO), ("fallida", -9, TipoEstatusConsulta.FALLO) })
            {
                // A consulta is added first and then given its status in a separate update.
                await servicio.addAsync(new ConsultaModel { IdConsulta = id, FechaInicial = DateTime.Today, FechaFinal = DateTime.Today, Usuario = "uno@example.com", FechaSolicitado = DateTime.Now.AddDays(dias) });
                await servicio.updateTipoEstatusConsultaAsync(id, estatus);
            }

            Assert.Equal(TipoEstatusConsulta.FALLO, (await servicio.getAsync("fallida")).TipoEstatusConsulta);
            // Requested 1, 5 and 9 days ago, the failed consulta is the oldest. getFirstAsync
            // skips it and returns "antigua", the oldest completed one.
            Assert.Equal("antigua", (await servicio.getFirstAsync()).IdConsulta);
        }
    }
}
