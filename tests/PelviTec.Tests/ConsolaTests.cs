/*
 * Runs the console end to end against a local ServidorApi. xUnit builds the class again for each
 * test, so each test gets a free port and a new server that accepts only the api-key clave-demo,
 * and the server is closed on Dispose. The sync tests write a first configuration that points at
 * that server and run Setup. They then store a credential and api-key, run ConsultaManager, and
 * read invoices, queries and credentials back through the persistence services. The other two
 * tests check that LogService filters, pages and counts the log, and that a saved YAML
 * configuration reads back unchanged.
 */
using ApiValidacion;
using PelviTec.Common.BaseDatos;
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros;
using PelviTec.Consola.Inicial;
using PelviTec.Core.Servicios.Configuraciones;
using PelviTec.Core.Servicios.Consultas;
using PelviTec.Core.Servicios.Persistencia;
using PelviTec.Core.Servicios.Persistencia.Comprobantes;
using PelviTec.Core.Servicios.Persistencia.Credencial;
using PelviTec.Core.Servicios.Persistencia.Log;
using Serilog;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace PelviTec.Tests
{
    /// <summary>
    /// La consola: Setup y ConsultaManager como los une Program, contra el stand-in de la API
    /// </summary>
    public class ConsolaTests : IDisposable
    {
        private readonly int _puerto = Entorno.PuertoLibre();
        private readonly ServidorApi _servidor;

        public ConsolaTests()
        {
            _servidor = new ServidorApi(_puerto, Entorno.DatosApi, new[] { "clave-demo" });
        }

        public void Dispose()
        {
            _servidor.Dispose();
        }

        /// <summary>
        /// Un usuario nuevo: primera configuracion apuntando a la API, Setup de la consola
        /// </summary>
        private Configuracion iniciarConsola()
        {
            Entorno.NuevasCarpetasPrograma();
            var servicio = new ConfiguracionService();
            // agregar returns the configuration file's path (the last test checks this for the
            // named overload), and getConfiguracion reads that file back to get the defaults
            // before they are edited.
            var configuracion = servicio.getConfiguracion(servicio.agregar());
            configuracion.API = new API { IsActivado = true, Protocol = "http", Host = "127.0.0.1", Port = _puerto.ToString() };
            // When there is no query history, Tarea's dates are the period that gets synced (see
            // the second run in the first test). The expected count of four invoices depends on
            // the server data dated inside this year.
            configuracion.Tarea.FechaInicio = new DateTime(2026, 1, 1);
            configuracion.Tarea.FechaFinal = new DateTime(2026, 12, 31);
            // The edited configuration is registered again and written before Setup.iniciarTodo
            // runs; the method then returns Setup.Configuracion rather than the local copy.
            servicio.agregar(configuracion);
            servicio.guardar();
            Setup.iniciarTodo();
            return Setup.Configuracion;
        }

        private static async Task guardarCredencial(Configuracion configuracion)
        {
            // Both rows use the same email. clave-demo matches the only key given to the server in
            // the constructor, which the server checks at login.
            await new CredencialService(configuracion).addAsync(new CredencialModel { Email = "uno@example.com", Password = "secreto", FechaExpiracion = DateTime.Today });
            await new ApikeyService(configuracion).addAsync(new ApikeyModel { Email = "uno@example.com", ApiKey = "clave-demo" });
        }

        [Fact]
        public async Task LaSincronizacionGuardaComprobantesYSusArchivos()
        {
            var configuracion = iniciarConsola();
            await guardarCredencial(configuracion);

            await new ConsultaManager(configuracion).consultarAsync();

            var comprobantes = (await new ComprobanteService(configuracion).getAllAsync()).ToList();
            // Every saved invoice must have both its XML and its PDF on disk.
            Assert.Equal(4, comprobantes.Count);
            Assert.All(comprobantes, c => Assert.True(File.Exists(c.PathXMLStorage) && File.Exists(c.PathPDFStorage)));
            var consulta = await new ConsultaService(configuracion).getFirstAsync();
            Assert.Equal("uno@example.com", consulta.Usuario);
            // A non-empty token shows that the login's token was stored back on the credential.
            Assert.False(string.IsNullOrEmpty((await new CredencialService(configuracion).getFirstAsync()).Token));

            // Sin historial el periodo vuelve a ser el de Tarea: los mismos comprobantes solo se actualizan
            await new ConsultaService(configuracion).deleteAllAsync();
            await new ConsultaManager(configuracion).consultarAsync();
            var segunda = (await new ComprobanteService(configuracion).getAllAsync()).ToList();
            // Comparing UUID plus FechaCreacion in order checks that the second run added no rows
            // and that the existing rows kept their creation date.
            Assert.Equal(comprobantes.Select(c => c.UUID + c.FechaCreacion), segunda.Select(c => c.UUID + c.FechaCreacion));
        }

        [Fact]
        public async Task SinCredencialNoSincronizaYUnErrorDejaLaConsultaComoFallo()
        {
            var configuracion = iniciarConsola();
            var consultas = new ConsultaService(configuracion);
            await new ConsultaManager(configuracion).consultarAsync();
            // Without a stored credential, the run leaves no query record at all.
            Assert.Empty(await consultas.getAllAsync());

            await guardarCredencial(configuracion);
            // Dropping Empresa makes the next run fail in persistence. The assertions expect
            // exactly one query row, marked FALLO, and no saved invoice.
            using (var conexion = GenerarCadenaConexion.generar(configuracion))
            {
                conexion.Open();
                var comando = conexion.CreateCommand();
                comando.CommandText = "DROP TABLE Empresa";
                comando.ExecuteNonQuery();
            }
            await new ConsultaManager(configuracion).consultarAsync();

            Assert.Equal(TipoEstatusConsulta.FALLO, Assert.Single(await consultas.getAllAsync()).TipoEstatusConsulta);
            Assert.Empty(await new ComprobanteService(configuracion).getAllAsync());
        }

        [Fact]
        public async Task LaBitacoraSeFiltraPaginaYCuenta()
        {
            // Only a configuration in a temporary folder is set, without iniciarTodo, so just the
            // log and the migration are started.
            Setup.Configuracion = Entorno.Configuracion(Entorno.CarpetaTemporal());
            Setup.iniciarLog();
            Log.Information("Comprobante guardado del RFC AAA010101AAA");
            // The pauses keep the stored timestamps of the three events apart at millisecond
            // precision.
            Thread.Sleep(20);
            Log.Error("No se descargo el XML del RFC BBB020202BBB");
            Thread.Sleep(20);
            Log.Information("Sincronización completada");
            // This event must stay out of the database: the counts below see only three events.
            Log.Debug("Solo para la consola y el archivo");
            // The logger is flushed and closed before the database is migrated and read.
            Log.CloseAndFlush();
            Setup.iniciarMigracion();

            var servicio = new LogService(Setup.Configuracion);
            Assert.Equal(3, await servicio.countAsync());
            Assert.Equal(1, await servicio.countAsync(new ParametrosBusquedaLog { TipoEvento = "error" }));
            Assert.Equal(3, await servicio.countAsync(new ParametrosBusquedaLog { TipoEvento = "Todos" }));
            // RFC also matches regardless of case, and Fecha is today's date written as
            // yyyy-MM-dd.
            Assert.Equal(new[] { "Comprobante guardado del RFC AAA010101AAA" },
                         (await servicio.getAllAsync(new ParametrosBusquedaLog { RFC = "aaa010101aaa", Fecha = DateTime.Now.ToString("yyyy-MM-dd") }, 0, 10)).Select(x => x.RenderedMessage));
            // With a page size of 1, the arguments 1, 1 return the second event written, so
            // results come back in writing order.
            Assert.Equal(new[] { "No se descargo el XML del RFC BBB020202BBB" },
                         (await servicio.getAllAsync(new ParametrosBusquedaLog { TipoEvento = "Todos" }, 1, 1)).Select(x => x.RenderedMessage));
            // The id is passed as a string; 1 is the first event, the first AUTOINCREMENT id in
            // the new Logs table.
            Assert.Equal("Comprobante guardado del RFC AAA010101AAA", (await servicio.getAsync("1")).RenderedMessage);
        }

        [Fact]
        public void LaConfiguracionGuardadaSeLeeIgual()
        {
            Entorno.NuevasCarpetasPrograma();
            string carpeta = Entorno.CarpetaTemporal();
            var servicio = new ConfiguracionService();
            string archivo = servicio.agregar(null, carpeta, "prueba");
            var porDefecto = servicio.getConfiguracion(archivo);
            // The defaults: the file is folder/name.yaml, the database type is Sqlite, the start
            // date is January 1 of the current year, the API is off, and the proxy is off as the
            // string "false".
            Assert.Equal(new object[] { Path.Combine(carpeta, "prueba.yaml"), "Sqlite", new DateTime(DateTime.Now.Year, 1, 1), false, "false" },
                         new object[] { archivo, porDefecto.BD.TipoDB, porDefecto.Tarea.FechaInicio, porDefecto.API.IsActivado, porDefecto.Proxy.IsProxy });
            Assert.True(Directory.Exists(porDefecto.RutaArchivos.RutaBD));

            porDefecto.Proxy = new Proxy { IsProxy = "true", Host = "proxy.local", Port = 3128 };
            porDefecto.Tarea.RepetirSincronizacion = "15";
            servicio.agregar(porDefecto, carpeta, "prueba");
            servicio.guardar();

            // A separate ConfiguracionService reads the file, so the values checked come from what
            // guardar wrote.
            var leida = new ConfiguracionService(null).getConfiguracion(archivo);
            Assert.Equal(new object[] { "true", "proxy.local", 3128, "15", porDefecto.RutaArchivos.RutaBD },
                         new object[] { leida.Proxy.IsProxy, leida.Proxy.Host, leida.Proxy.Port, leida.Tarea.RepetirSincronizacion, leida.RutaArchivos.RutaBD });
        }
    }
}
