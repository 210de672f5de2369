/*
 * Tests the export of downloaded invoice files into a folder tree and how exported files are
 * named. Parametros builds one filled-in parameter set that each test then changes. The first two
 * tests run whole services: ExportacionMasivaService copying local files, and DescargarHandler
 * downloading from a local ServidorApi into a migrated SQLite base. The other tests call
 * GeneraPathExportacionUtil and RenombrarXmlUtil directly and compare exact strings. Those
 * expected paths join every part after the root with a backslash, even when the root is "/raiz".
 */
using ApiValidacion;
using PelviTec.Common.Model;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros;
using PelviTec.Common.Utilerias;
using PelviTec.Core.Manejadores.Descargar;
using PelviTec.Core.Servicios.Comunicaciones;
using PelviTec.Core.Servicios.ExportacionMasiva;
using PelviTec.Core.Servicios.Persistencia.Comprobantes;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace PelviTec.Tests
{
    public class ExportacionTests
    {
        /// <summary>
        /// Configuracion may be null, as the naming test passes it. The carpetas argument becomes
        /// Carpetas, which is an empty array when no folders are given.
        /// </summary>
        private static ParametrosExportacionMasiva Parametros(Configuracion configuracion, params string[] carpetas)
        {
            return new ParametrosExportacionMasiva
            {
                Configuracion = configuracion,
                UUID = "UUID-1",
                RFCEmisor = "AAA010101AAA",
                RFCReceptor = "XAXX010101000",
                Serie = "A",
                Folio = "102",
                TipoComprobante = "I",
                Estatus = "VIGENTE",
                Movimiento = "Recibido",
                FechaEmision = new DateTime(2026, 3, 5),
                ListaEmpresa = new[] { new EmpresaModel { RFC = "XAXX010101000" } },
                Carpetas = carpetas
            };
        }

        [Fact]
        public async Task LaExportacionMasivaCopiaLosTresArchivosAlArbolDeCarpetas()
        {
            // The origin folder holds the three source files and is also the base folder of the
            // configuration.
            string origen = Entorno.CarpetaTemporal();
            string destino = Entorno.CarpetaTemporal();
            var configuracion = Entorno.Configuracion(origen);
            // The asserted path shows that the service builds folders from CarpetasUsadas even
            // though Carpetas is empty. "RFCReceptor,Tipo" gives XAXX010101000\INGRESO for
            // TipoComprobante "I", and "uuid,año" gives the base name UUID-1_2026.
            configuracion.Exportacion = new Exportacion { CarpetasUsadas = "RFCReceptor,Tipo", IsRenombrarArchivo = true, NombresUsados = "uuid,año" };
            var parametros = Parametros(configuracion);
            foreach (var (archivo, contenido) in new[] { ("a.xml", "<xml/>"), ("a.pdf", "pdf"), ("acuse.pdf", "acuse") })
            {
                File.WriteAllText(Path.Combine(origen, archivo), contenido);
            }
            parametros.PathXMLStorage = Path.Combine(origen, "a.xml");
            parametros.PathPDFStorage = Path.Combine(origen, "a.pdf");
            parametros.PathPDFAcuseStorage = Path.Combine(origen, "acuse.pdf");

            await new ExportacionMasivaService(configuracion).exportarAsync(destino, parametros);

            string carpeta = Path.Combine(destino, "XAXX010101000", "INGRESO");
            // All three files get the same base name, and the acuse adds "_Acuse" before its
            // extension. Each file's content must match its source.
            Assert.Equal(new[] { "<xml/>", "pdf", "acuse" }, new[] { "UUID-1_2026.xml", "UUID-1_2026.pdf", "UUID-1_2026_Acuse.pdf" }.Select(f => File.ReadAllText(Path.Combine(carpeta, f))));

            // A destination folder that does not exist makes the export fail. ThrowsAsync needs
            // exactly Exception, not a subclass.
            await Assert.ThrowsAsync<Exception>(() => new ExportacionMasivaService(configuracion).exportarAsync(Path.Combine(destino, "no-existe"), parametros));
        }

        [Fact]
        public async Task LaDescargaConExportacionGuardaEnElArbolYRegistraLasRutas()
        {
            int puerto = Entorno.PuertoLibre();
            // The server answers from the files under DatosApi and takes "clave-demo" as its
            // api-key. Disposing it at the end of the using block stops it.
            using (new ServidorApi(puerto, Entorno.DatosApi, new[] { "clave-demo" }))
            {
                var configuracion = Entorno.ConfiguracionSqlite();
                configuracion.API = new API { IsActivado = true, Protocol = "http", Host = "127.0.0.1", Port = puerto.ToString() };
                // Only IsPDFXMLAcuse is on, yet the assertions below expect the XML, PDF and acuse
                // files to all be stored.
                configuracion.Tarea.IsPDFXML = false;
                configuracion.Tarea.IsPDFXMLAcuse = true;
                // For FechaEmision 2026-05-20 the tree "RFCEmpresa,Año,Mes" with
                // IsMesesOrdenamiento gives AAA010101AAA\2026\05. Mayo. The names
                // "rfcEmisor,serie,folio" give AAA010101AAA_A_102.
                configuracion.Exportacion = new Exportacion { IsExportacion = true, PathBase = Entorno.CarpetaTemporal(), CarpetasUsadas = "RFCEmpresa,Año,Mes", IsMesesOrdenamiento = true, IsRenombrarArchivo = true, NombresUsados = "rfcEmisor,serie,folio" };
                const string uuid = "6F1D2A3B-0001-4C5D-8E9F-A1B2C3D4E503";
                var comprobante = PersistenciaTests.Comprobante(uuid, "AAA010101AAA", new DateTime(2026, 5, 20));
                comprobante.Serie = "A";
                comprobante.Folio = "102";
                // The record must already be in the base so the handler has a record to write the
                // storage paths on.
                await new ComprobanteService(configuracion).addAsync(comprobante);
                string token = (await new LoginHttpService(configuracion).enviarAsync(new CredencialModel { Email = "e", Password = "p", Apikey = "clave-demo" })).getToken();

                await new DescargarHandler(configuracion).handlerAsync(new ParametrosDescarga
                {
                    ComprobanteMetadataModel = comprobante,
                    UUID = uuid,
                    UriXML = "xml/" + uuid + ".xml",
                    UriPDF = "pdf/" + uuid + ".pdf",
                    UriPDF_Acuse = "acuse/" + uuid + ".pdf",
                    Token = token
                }, new[] { new EmpresaModel { RFC = "AAA010101AAA" } });

                string carpeta = Path.Combine(configuracion.Exportacion.PathBase, "AAA010101AAA", "2026", "05. Mayo");
                var guardado = await new ComprobanteService(configuracion).getAsync(uuid);
                // GetFullPath turns the stored paths into the same absolute form as the expected
                // ones before they are compared.
                Assert.Equal(new[] { "AAA010101AAA_A_102.xml", "AAA010101AAA_A_102.pdf", "AAA010101AAA_A_102_Acuse.pdf" }.Select(f => Path.Combine(carpeta, f)),
                             new[] { guardado.PathXMLStorage, guardado.PathPDFStorage, guardado.PathPDFAcuseStorage }.Select(Path.GetFullPath));
                // The acuse content comes from the server's data files, so this checks that the
                // download was written, not just the path.
                Assert.Contains("Acuse de cancelacion", File.ReadAllText(guardado.PathPDFAcuseStorage));

                // Null download parameters make the handler fail with a plain Exception.
                await Assert.ThrowsAsync<Exception>(() => new DescargarHandler(configuracion).handlerAsync(null));
            }
        }

        [Fact]
        public void LasCarpetasSiguenElOrdenDeCarpetasUsadas()
        {
            // The "/" base folder is never used here. The configuration supplies only the
            // Exportacion settings.
            var configuracion = Entorno.Configuracion("/");
            var parametros = Parametros(configuracion, "RFCEmpresa", "Año", "Mes", "Día", "Tipo", "Serie-Folio", "Estatus", "Movimiento", "Desconocida", "RFCEmisor");
            // Folders follow the given order. "Desconocida" adds nothing. Without
            // IsMesesOrdenamiento, Mes gives "marzo", Día gives "05" and Serie-Folio gives "A-102"
            // for 2026-03-05.
            Assert.Equal(@"/raiz\XAXX010101000\2026\marzo\05\INGRESO\A-102\VIGENTE\Recibido\AAA010101AAA", GeneraPathExportacionUtil.generarPath("/raiz", parametros));

            configuracion.Exportacion.IsMesesOrdenamiento = true;
            parametros.Serie = "";
            parametros.Folio = null;
            parametros.ListaEmpresa = null;
            parametros.Carpetas = new[] { "Mes", "Serie-Folio", "Serie", "RFCEmpresa" };
            // With IsMesesOrdenamiento, Mes becomes "03. Marzo". An empty Serie and a null Folio
            // turn both Serie-Folio and Serie into "SinSerie", and a null ListaEmpresa gives
            // "SinRFCEmpresa".
            Assert.Equal(@"/raiz\03. Marzo\SinSerie\SinSerie\SinRFCEmpresa", GeneraPathExportacionUtil.generarPath("/raiz", parametros));
            // A root that is only whitespace throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => GeneraPathExportacionUtil.generarPath(" ", parametros));
        }

        [Fact]
        public void ElNombreSeFormaConLasPartesDeNombresUsados()
        {
            // Naming works with a null configuration here, so it relies only on the parameters.
            var parametros = Parametros(null);
            parametros.Nombres = new[] { "rfcEmisor", "mes", "dia", "tipoDeComprobante", "otra", "serie", "folio" };
            parametros.Serie = " ";
            parametros.Folio = "1/2";
            // "otra" adds nothing. Mes gives "marzo", and dia gives "5" with no padding, unlike
            // the "05" folder. A blank Serie becomes "SinSerie", and the "/" in "1/2" becomes "_".
            Assert.Equal("AAA010101AAA_marzo_5_I_SinSerie_1_2", RenombrarXmlUtil.renombramientoArchivo(parametros));

            parametros.Nombres = null;
            // Null Nombres gives an empty name, not an exception.
            Assert.Equal("", RenombrarXmlUtil.renombramientoArchivo(parametros));
        }

        [Fact]
        public void SinFechaDeEmisionSeUsaElTextoSinFechaEnCualquierCultura()
        {
            var cultura = CultureInfo.CurrentCulture;
            // An English culture checks that the "Sin" texts do not depend on the culture.
            // CurrentCulture belongs to the thread, so it is restored in finally for the tests
            // that follow.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                var parametros = Parametros(Entorno.Configuracion("/"), "Año", "Mes", "Día");
                // The default DateTime counts as a missing date for year, month and day, in
                // folders and in names.
                parametros.FechaEmision = default(DateTime);
                parametros.Nombres = new[] { "año", "mes", "dia" };
                Assert.Equal(@"/raiz\SinAño\SinMes\SinDia", GeneraPathExportacionUtil.generarPath("/raiz", parametros));
                Assert.Equal("SinAño_SinMes_SinDia", RenombrarXmlUtil.renombramientoArchivo(parametros));
            }
            finally
            {
                CultureInfo.CurrentCulture = cultura;
            }
        }
    }
}
