/*
 * Downloads a PDF for a given URL and token: newPDF builds the request, which is sent through
 * AlsaZaPDFUserAgent under a Polly policy from WebResponsePolicy.
 */
using PelviTec.Common.Contractos.Infraestructura.Http;
using System;
using System.Threading.Tasks;
using PelviTec.Common.Model;
using Polly;
using PelviTec.Common.Polly;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Http;
using PelviTec.Core.Fabricas.Requests.AlsaZa;
using PelviTec.Infraestructure.Comunicacion.AlsaZaV3;

namespace PelviTec.Core.Servicios.Comunicaciones
{
    public class PDFHttpService 
    {
        private RequestAlsaZaFactory _requestAlsaZaFactory;
        private IAlsaZaPDFUserAgent _iAlsaZaUserAgent;
        private IWebResponsePolicy _webResponsePolicy;
        private ConfiguracionPolly _configuracionPolly;
        private Configuracion _configuracion;
        /// <summary>
        /// Creates its own factory, PDF user agent and default ConfiguracionPolly; the
        /// configuration is kept to supply the proxy on each request.
        /// </summary>
        public PDFHttpService(Configuracion configuracion)
        {
            _requestAlsaZaFactory = new RequestAlsaZaFactory(configuracion,null,null,null);
            _iAlsaZaUserAgent = new AlsaZaPDFUserAgent();
            _webResponsePolicy = new WebResponsePolicy();
            _configuracionPolly = new ConfiguracionPolly();
            _configuracion = configuracion;
        }
        public async Task enviarAsync(string url, string pathSalida, string token)
        {
            // pathSalida is not checked here and is handed to newPDF as given.
            if(string.IsNullOrWhiteSpace(url) || string.IsNullOrWhiteSpace(token))
            {
                throw new Exception("Token o el uuid son requerido para descargar el PDF");
            }
            var request = _requestAlsaZaFactory.newPDF(url, token, pathSalida);
            request.Proxy = _configuracion?.Proxy;
            var response = await _webResponsePolicy.GetPoliciesAsync(_configuracionPolly).ExecuteAndCaptureAsync(() => _iAlsaZaUserAgent.enviarAsync(request));

            // Only a captured exception ends the call with an error; the response's status code is
            // never examined, so the method returns normally whenever the policy completes without
            // one.
            if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
            {
                throw response.FinalException;
            }
        } 
    }
}
