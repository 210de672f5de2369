/*
 * Authenticates against the AlsaZa service, either with e-mail and password or by refreshing an
 * existing token. Each path builds a request with RequestAlsaZaFactory, sets the configured proxy,
 * sends it through AlsaZaUserAgent under a Polly policy from WebResponsePolicy, and then turns the
 * response into an exception or a ResponseLogin. A 401 is reported with the server's own message,
 * and any other non-200 status with the code and raw body. The parsed ResponseLogin is wrapped in
 * LoginHttpImpl together with this service's factory and user agent.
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
using PelviTec.Core.Fabricas.Requests.AlsaZa;
using PelviTec.Core.Servicios.Comunicaciones.Implementacion;
using PelviTec.Infraestructure.Comunicacion.AlsaZaV3;
using Newtonsoft.Json;

namespace PelviTec.Core.Servicios.Comunicaciones
{
    public class LoginHttpService : ILoginHttpService
    {
        private RequestAlsaZaFactory _requestAlsaZaFactory;
        private IAlsaZaUserAgent _iAlsaZaUserAgent;
        private IWebResponsePolicy _webResponsePolicy;
        private ConfiguracionPolly _configuracionPolly;
        private Configuracion _configuracion;
        public LoginHttpService(Configuracion configuracion)
        {
            _requestAlsaZaFactory = new RequestAlsaZaFactory(configuracion,null,null,null);
            _iAlsaZaUserAgent = new AlsaZaUserAgent();
            _webResponsePolicy = new WebResponsePolicy();
            _configuracionPolly = new ConfiguracionPolly();
            _configuracion = configuracion;
        }
        public async Task<ILoginHttpImpl> enviarAsync(CredencialModel credencialModel)
        {
            PolicyResult<Response> response = null;
            // A null model, Email or Password is refused; empty strings still pass through to
            // newLogin.
            if (credencialModel == null || credencialModel?.Email == null || credencialModel?.Password == null)
            {
                throw new Exception("Las credenciales son requeridas");
            }

            var request = _requestAlsaZaFactory.newLogin(credencialModel);
            request.Proxy = _configuracion?.Proxy;
            // Exceptions are captured into the PolicyResult rather than thrown, so the outcome is
            // inspected next.
            response =  await _webResponsePolicy.GetPoliciesAsync(_configuracionPolly).ExecuteAndCaptureAsync(() => _iAlsaZaUserAgent.enviarAsync(request));

            if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
            {
                throw response.FinalException;
            }

            // Checked before the generic non-200 branch so that a rejected login carries the
            // server's text: a body whose message is "invalid" yields "401 - invalid".
            if (response?.Result.Codigo == 401)
            {
                var err = JsonConvert.DeserializeObject<ResponseLogin>(response.Result.Gson);
                throw new Exception($"{response?.Result.Codigo} - " + err.message);
            }
           
            if (response?.Result.Codigo != 200 )
            {
                throw new Exception("Ocurrió un error al comunicarse con el servidor de descarga masiva." + $"Código del servidor: {response?.Result.Codigo}" + response?.Result.Gson);
            }

            // Uses default serializer settings, unlike the camel-case settings in
            // ComprobantesHttpService; Newtonsoft still matches property names without regard to
            // case when deserializing.
            var responseLogin = JsonConvert.DeserializeObject<ResponseLogin>(response.Result.Gson);
            
            return newLoginHttpImpl(responseLogin);
        }

        /// <summary>
        /// Blocking counterpart of enviarAsync using GetPolicies, ExecuteAndCapture and the user
        /// agent's enviar; it runs no null check on the credentials before calling newLogin.
        /// </summary>
        public ILoginHttpImpl enviar(CredencialModel credencialModel)
        {
            PolicyResult<Response> response = null;
            var request = _requestAlsaZaFactory.newLogin(credencialModel);
            request.Proxy = _configuracion?.Proxy;
            response = _webResponsePolicy.GetPolicies(_configuracionPolly).ExecuteAndCapture(() => _iAlsaZaUserAgent.enviar(request));

            if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
            {
                throw response.FinalException;
            }

            if (response?.Result.Codigo == 401)
            {
                var err = JsonConvert.DeserializeObject<ResponseLogin>(response.Result.Gson);
                throw new Exception($"{response?.Result.Codigo} - " + err.message);
            }

            if (response?.Result.Codigo != 200)
            {
                throw new Exception("Ocurrió un error al comunicarse con el servidor de descarga masiva." + $"Código del servidor: {response?.Result.Codigo}" + response?.Result.Gson);
            }

            var responseLogin = JsonConvert.DeserializeObject<ResponseLogin>(response.Result.Gson);

            return newLoginHttpImpl(responseLogin);
        }

        public async Task<ILoginHttpImpl> refreshTokenAsync(string token)
        {
            PolicyResult<Response> response = null;
            // Only null is rejected; an empty or whitespace token still reaches newRefreshToken.
            if(token == null)
            {
                throw new Exception("Las credenciales son requeridas");
            }

            var request = _requestAlsaZaFactory.newRefreshToken(token);
            request.Proxy = _configuracion?.Proxy;
            response = await _webResponsePolicy.GetPoliciesAsync(_configuracionPolly).ExecuteAndCaptureAsync(() => _iAlsaZaUserAgent.enviarAsync(request));

            if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
            {
                throw response.FinalException;
            }

            if (response?.Result.Codigo == 401)
            {
                var err = JsonConvert.DeserializeObject<ResponseLogin>(response.Result.Gson);
                throw new Exception($"{response?.Result.Codigo} - " + err.message);
            }

            if (response?.Result.Codigo != 200)
            {
                throw new Exception("Ocurrió un error al comunicarse con el servidor de descarga masiva." + $"Código del servidor: {response?.Result.Codigo}" + response?.Result.Gson);
            }

            // A refreshed session is parsed into the same ResponseLogin type as a login, so
            // callers get an ILoginHttpImpl either way.
            var responseLogin = JsonConvert.DeserializeObject<ResponseLogin>(response.Result.Gson);

            return newLoginHttpImpl(responseLogin);
        }

        /// <summary>
        /// Shares this service's factory and user agent with the returned object instead of
        /// creating new ones.
        /// </summary>
        private ILoginHttpImpl newLoginHttpImpl(ResponseLogin responseLogin)
        {
            return new LoginHttpImpl(responseLogin,_requestAlsaZaFactory,_iAlsaZaUserAgent);
        }
    }
}
