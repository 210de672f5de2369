/*
 * Requests comprobante data from the AlsaZa service for a date range: enviarAsync fetches one page
 * of ResponseComprobanteMetadata and TotalAsync fetches the total count. Both build a request with
 * RequestAlsaZaFactory, set the configured proxy and send it through AlsaZaUserAgent under a Polly
 * policy from WebResponsePolicy. They then rethrow any captured exception, reject any status other
 * than 200 and deserialize the JSON body with lenient settings. The page result is wrapped in
 * ComprobantesHttpImpl. All collaborators are created once in the constructor and reused on every
 * call.
 */
using PelviTec.Common.Contractos.Core.Servicios.Comunicacion;
using PelviTec.Common.Contractos.Core.Servicios.Comunicacion.Impl;
using PelviTec.Common.Contractos.Infraestructura.Http;
using System;
using System.Threading.Tasks;
using PelviTec.Common.Model;
using Polly;
using PelviTec.Common.Polly;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Http;
using PelviTec.Common.Model.Parametros;
using PelviTec.Core.Fabricas.Requests.AlsaZa;
using PelviTec.Core.Servicios.Comunicaciones.Implementacion;
using PelviTec.Infraestructure.Comunicacion.AlsaZaV3;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace PelviTec.Core.Servicios.Comunicaciones
{
    public class ComprobantesHttpService : IComprobantesHttpService
    {
        private RequestAlsaZaFactory _requestAlsaZaFactory;
        private IAlsaZaUserAgent _iAlsaZaUserAgent;
        private IWebResponsePolicy _webResponsePolicy;
        private ConfiguracionPolly _configuracionPolly;
        private Configuracion _configuracion;
        /// <summary>
        /// Builds each collaborator itself, so every instance owns its own factory, user agent,
        /// policy source and default ConfiguracionPolly; the stored configuration is read only for
        /// Proxy.
        /// </summary>
        public ComprobantesHttpService(Configuracion configuracion)
        {
            _requestAlsaZaFactory = new RequestAlsaZaFactory(configuracion,null,null,null);
            _iAlsaZaUserAgent = new AlsaZaUserAgent();
            _webResponsePolicy = new WebResponsePolicy();
            _configuracionPolly = new ConfiguracionPolly();
            _configuracion = configuracion;

        }
        public async Task<IComprobantesHttpImpl> enviarAsync(ParametrosConsultaComprobantes parametrosConsultaComprobantes, string token, int pagina)
        {
            if (parametrosConsultaComprobantes == null)
            {
                throw new Exception("Los parametros de consulta son requeridos");
            }

            if (string.IsNullOrWhiteSpace(token))
            {
                throw new Exception("El token es requerido");
            }

            // Only zero is rejected; any other value, negative included, goes on to the factory.
            if (pagina == 0)
            {
                throw new Exception("El número de pagina es requerido");
            }

            var request = _requestAlsaZaFactory.solicitudComprobantes(parametrosConsultaComprobantes.FechaInicial, parametrosConsultaComprobantes.FechaFinal, pagina, token);
            // Set after the factory call, so the token replaces whatever ApiKey the factory may
            // have put on the request.
            request.ApiKey = token;
            request.Proxy = _configuracion?.Proxy;
            // ExecuteAndCaptureAsync returns a PolicyResult instead of throwing, so the outcome is
            // checked below; the lambda sends the same request object on every execution the
            // policy makes.
            var response = await _webResponsePolicy.GetPoliciesAsync(_configuracionPolly).ExecuteAndCaptureAsync(() => _iAlsaZaUserAgent.enviarAsync(request));

            if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
            {
                throw response.FinalException;
            }

            // Any status but 200 fails, other 2xx codes included; code and raw body are joined
            // with no separator, so 500 with body {"e":1} ends the message with "500{"e":1}".
            if (response.Result.Codigo != 200)
            {
                throw new Exception("Ocurrió un error al comunicarse con el servidor | Código del servidor: " + response.Result.Codigo + response.Result.Gson);
            }

            // Fields in the JSON that the model lacks are skipped instead of raising an error, and
            // null JSON values leave the target property at its default.
            var serSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };
            
            var responseConsulta = JsonConvert.DeserializeObject<List<ResponseComprobanteMetadata>> (response.Result.Gson, serSettings);

            return newComprobantesHttpImpl(responseConsulta, parametrosConsultaComprobantes, token, pagina);
        }

        /// <summary>
        /// Hands over the page data with the original query, token and page number, plus this
        /// service's factory and user agent, so the returned object shares those instances.
        /// </summary>
        private IComprobantesHttpImpl newComprobantesHttpImpl(List<ResponseComprobanteMetadata> response, ParametrosConsultaComprobantes parametrosConsultaComprobantes, string token, int pagina)
        {
            return new ComprobantesHttpImpl(response, parametrosConsultaComprobantes, token, pagina, _requestAlsaZaFactory, _iAlsaZaUserAgent);
        }

        /// <summary>
        /// Unlike enviarAsync, only the token is validated and ApiKey is not set afterwards; the
        /// dates reach the factory as given.
        /// </summary>
        public async Task<int> TotalAsync(string token, DateTime fechaInicial, DateTime fechaFinal)
        {
            if (string.IsNullOrWhiteSpace(token))
            {
                throw new Exception("El token es requerido");
            }

            var request = _requestAlsaZaFactory.getTotalComprobantes(token,fechaInicial, fechaFinal);
            request.Proxy = _configuracion?.Proxy;
            var response = await _webResponsePolicy.GetPoliciesAsync(_configuracionPolly).ExecuteAndCaptureAsync(() => _iAlsaZaUserAgent.enviarAsync(request));

            if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
            {
                throw response.FinalException;
            }

            if (response.Result.Codigo != 200)
            {
                throw new Exception("Ocurrió un error al comunicarse con el servidor | Código del servidor: " + response.Result.Codigo + response.Result.Gson);
            }

            var serSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };

            var responseConsulta = JsonConvert.DeserializeObject<ResponseTotalComprobante>(response.Result.Gson, serSettings);
            
            // Only the encontrados value is returned; the rest of the parsed body is discarded.
            return responseConsulta.encontrados;
        }
    }
}
