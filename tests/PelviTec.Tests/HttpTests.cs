using ApiValidacion;
using PelviTec.Common.Model;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros;
using PelviTec.Core.Fabricas.Requests.AlsaZa;
using PelviTec.Core.Servicios.Comunicaciones;
using PelviTec.Infraestructure.Comunicacion.AlsaZaV3;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace PelviTec.Tests
{
    /// <summary>
    /// Servicios HTTP contra el stand-in de la API iniciado por cada prueba
    /// </summary>
    public class HttpTests : IDisposable
    {
        private readonly ServidorApi _servidor;
        private readonly Configuracion _configuracion;

        public HttpTests()
        {
            int puerto = Entorno.PuertoLibre();
            _servidor = new ServidorApi(puerto, Entorno.DatosApi, new[] { "clave-demo" });
            _configuracion = Entorno.Configuracion(Entorno.CarpetaTemporal());
            // IsActivado makes RequestAlsaZaFactory use this host. The last test shows that
            // turning it off sends requests to HOST_DEFAULT.
            _configuracion.API = new API { IsActivado = true, Protocol = "http", Host = "127.0.0.1", Port = puerto.ToString() };
        }

        public void Dispose()
        {
            _servidor.Dispose();
        }

        private async Task<string> token()
        {
            var login = await new LoginHttpService(_configuracion).enviarAsync(new CredencialModel { Email = "uno@example.com", Password = "x", Apikey = "clave-demo" });
            return login.getToken();
        }

        [Fact]
        public async Task LoginYRefreshDanTokenNuevo()
        {
            var servicio = new LoginHttpService(_configuracion);
            var login = await servicio.enviarAsync(new CredencialModel { Email = "uno@example.com", Password = "x", Apikey = "clave-demo" });
            // A successful login carries an expiry in the future.
            Assert.True(login.getFechaExpiracion() > DateTime.Now);

            var refresh = await servicio.refreshTokenAsync(login.getToken());
            Assert.NotEqual(login.getToken(), refresh.getToken());
            Assert.False(string.IsNullOrEmpty(refresh.getToken()));
            // The refreshed token is new and not empty, and a request sent straight through
            // AlsaZaUserAgent accepts it with code 200.
            Assert.Equal(200, new AlsaZaUserAgent().enviar(new RequestAlsaZaFactory(_configuracion).newRefreshToken(refresh.getToken())).Codigo);

            var error = await Assert.ThrowsAsync<Exception>(() => servicio.enviarAsync(new CredencialModel { Email = "uno@example.com", Password = "x", Apikey = "otra" }));
            // A wrong api-key is reported as the status code, " - ", and the server's message.
            Assert.Equal("401 - La api-key no es valida", error.Message);
            error = await Assert.ThrowsAsync<Exception>(() => servicio.refreshTokenAsync(login.getToken()));
            // Once refreshed, the login token is no longer accepted.
            Assert.Equal("401 - El token no es valido", error.Message);
        }

        [Fact]
        public async Task ComprobantesSeLeenPorPaginaYSeCuentan()
        {
            string tokenSesion = await token();
            var servicio = new ComprobantesHttpService(_configuracion);
            var parametros = new ParametrosConsultaComprobantes { FechaInicial = new DateTime(2026, 3, 1), FechaFinal = new DateTime(2026, 8, 1) };

            var pagina = await servicio.enviarAsync(parametros, tokenSesion, 1);
            Assert.Equal(new[] { "6F1D2A3B-0001-4C5D-8E9F-A1B2C3D4E502", "6F1D2A3B-0001-4C5D-8E9F-A1B2C3D4E503", "6F1D2A3B-0001-4C5D-8E9F-A1B2C3D4E504" },
                         pagina.getResponseComprobanteMetadata().Select(x => x.UUID));
            // Page 1 holds the three comprobantes in this order. The second one is cancelled and
            // carries its acuse key and cancellation time.
            var cancelado = pagina.getResponseComprobanteMetadata()[1];
            Assert.Equal(new object[] { "AAA010101AAA", "CANCELADO", "acuse/6F1D2A3B-0001-4C5D-8E9F-A1B2C3D4E503.pdf", new DateTime(2026, 5, 22, 12, 0, 0) },
                         new object[] { cancelado.RFCEmisor, cancelado.Estatus, cancelado.PathPDFAcuseAmazon, cancelado.FechaCancelacion });
            Assert.False(pagina.isUltimaPagina());

            // enviarAsync on the page loads page 2 into the same object, after which it reports
            // the last page.
            await pagina.enviarAsync(tokenSesion, 2);
            Assert.True(pagina.isUltimaPagina());

            // TotalAsync counts over the same date range as the paged query.
            Assert.Equal(3, await servicio.TotalAsync(tokenSesion, parametros.FechaInicial, parametros.FechaFinal));
        }

        [Fact]
        public async Task UnTokenNoValidoEsUnErrorDelServidor()
        {
            var error = await Assert.ThrowsAsync<Exception>(() => new ComprobantesHttpService(_configuracion).TotalAsync("no-emitido", DateTime.Today, DateTime.Today));
            // A token the server never issued gives a message that starts with the generic text
            // and the 401 code.
            Assert.StartsWith("Ocurrió un error al comunicarse con el servidor | Código del servidor: 401", error.Message);
        }

        [Fact]
        public async Task XmlYPdfSeDescarganALaRuta()
        {
            string tokenSesion = await token();
            string carpeta = Entorno.CarpetaTemporal();
            const string uuid = "6F1D2A3B-0001-4C5D-8E9F-A1B2C3D4E503";

            await new XMLHttpService(_configuracion).enviarAsync("xml/" + uuid + ".xml", Path.Combine(carpeta, "f.xml"), tokenSesion);
            await new PDFHttpService(_configuracion).enviarAsync("acuse/" + uuid + ".pdf", Path.Combine(carpeta, "f.pdf"), tokenSesion);

            Assert.Contains("UUID=\"" + uuid + "\"", File.ReadAllText(Path.Combine(carpeta, "f.xml")));
            // The PDF must match the server's own acuse file, which shows that the downloaded
            // content was written unchanged.
            Assert.Equal(File.ReadAllText(Path.Combine(Entorno.DatosApi, "archivos", "acuse", uuid + ".pdf")), File.ReadAllText(Path.Combine(carpeta, "f.pdf")));

        }

        [Fact]
        public void LasUrlsVanALaApiConfiguradaOAlServidorPorDefecto()
        {
            var activada = new RequestAlsaZaFactory(_configuracion).solicitudComprobantes(new DateTime(2026, 3, 1, 15, 0, 0), new DateTime(2026, 3, 2), 2, "t");
            // Worked example: a start of 15:00 on March 1 becomes 00:00:00, the end date becomes
            // 23:59:59 of March 2, the page is 2, and Cantidad is 100.
            Assert.Equal("http://127.0.0.1:" + _configuracion.API.Port + "/v1/Sincronizar/Comprobantes?FechaInicio=2026-03-01T00:00:00&FechaFinal=2026-03-02T23:59:59&Pagina=2&Cantidad=100",
                         activada.Uri.ToString());

            _configuracion.API.IsActivado = false;
            var fabrica = new RequestAlsaZaFactory(_configuracion);
            // With the API off, requests go over https to HOST_DEFAULT, and login uses the v2
            // path.
            Assert.Equal("https://" + RequestAlsaZaFactory.HOST_DEFAULT + "/v2/Cuenta/Integracion/Login", fabrica.newLogin(new CredencialModel()).Uri.ToString());
            var pdf = fabrica.newPDF("pdf/a b.pdf", "t", "/salida.pdf");
            // The key is URL-encoded into keyNameAWS: "/" becomes %2f and the space becomes "+".
            Assert.Equal("https://" + RequestAlsaZaFactory.HOST_DEFAULT + "/v1/Archivos/Integracion/PDF?keyNameAWS=pdf%2fa+b.pdf", pdf.Uri.ToString());
            // The PDF request is a GET with the PDF content type, and it keeps the given output
            // path.
            Assert.Equal(new object[] { Common.Enumeradores.HttpMethod.GET, Common.Enumeradores.ContentTypeEnum.PDF, "/salida.pdf" }, new object[] { pdf.HttpMethod, pdf.ContentTypeEnum, pdf.PathSalida });
        }
    }
}
