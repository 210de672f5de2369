/*
 * Downloads an XML document for a given URL and token: newXML builds the request, which is sent
 * through AlsaZaXMLUserAgent under a Polly policy from WebResponsePolicy.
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
    public class XMLHttpService
    {
        private RequestAlsaZaFactory _requestAlsaZaFactory;
        private IAlsaZaXMLUserAgent _iAlsaZaUserAgent;
        private IWebResponsePolicy _webResponsePolicy;
        private ConfiguracionPolly _configuracionPolly;
        private Configuracion _configuracion;
        /// <summary>
        /// Every collaborator, including a default ConfiguracionPolly, is created per instance;
        /// only the proxy is read from the configuration at request time.
        /// </summary>
        public XMLHttpService(Configuracion configuracion)
        {
            _requestAlsaZaFactory = new RequestAlsaZaFactory(configuracion,null,null,null);
            _iAlsaZaUserAgent = new AlsaZaXMLUserAgent();
            _webResponsePolicy = new WebResponsePolicy();
            _configuracionPolly = new ConfiguracionPolly();
            _configuracion = configuracion;
        }
        public async Task enviarAsync(string url, string pathSalida, string token)
        {
            // A null, empty or whitespace url or token is rejected; pathSalida goes to newXML
            // unchecked.
            if (string.IsNullOrWhiteSpace(url) || string.IsNullOrWhiteSpace(token))
            {
                throw new Exception("Token o el uuid son requerido para descargar el XML");
            }

            var request = _requestAlsaZaFactory.newXML(url, token,pathSalida);
            request.Proxy = _configuracion?.Proxy;
            var response = await _webResponsePolicy.GetPoliciesAsync(_configuracionPolly).ExecuteAndCaptureAsync(() => _iAlsaZaUserAgent.enviarAsync(request));

            // Only a captured exception is rethrown; the result itself, status code included, is
            // not inspected, so completing without an exception counts as success.
            if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
            {
                throw response.FinalException;
            }
        }
    }
}
