/*
 * Wraps a login response that was already obtained and exposes its token and expiry date. Nothing
 * is sent from here; the factory and user agent are only stored.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

using PelviTec.Common.Model;
using PelviTec.Common.Model.Http;
using PelviTec.Core.Fabricas.Requests.AlsaZa;
using PelviTec.Common.Contractos.Core.Servicios.Comunicacion.Impl;
using PelviTec.Common.Contractos.Infraestructura.Http;

namespace PelviTec.Core.Servicios.Comunicaciones.Implementacion
{
  public class LoginHttpImpl : ILoginHttpImpl
  {
    private readonly ResponseLogin _responseLogin;
    private readonly RequestAlsaZaFactory _requestAlsaZaFactory;
    private readonly IAlsaZaUserAgent _iAlsaZaUserAgent;

    public LoginHttpImpl(ResponseLogin responseLogin, RequestAlsaZaFactory requestAlsaZaFactory, IAlsaZaUserAgent iAlsaZaUserAgent)
    {
      this._responseLogin = responseLogin;
      this._requestAlsaZaFactory = requestAlsaZaFactory;
      this._iAlsaZaUserAgent = iAlsaZaUserAgent;
    }

    public ResponseLogin getResponseLogin()
    {
      return this._responseLogin;
    }

    public string getToken()
    {
      // Returns null when no login response was supplied.
      return this._responseLogin?.token;
    }

    public DateTime getFechaExpiracion()
    {
      DateTime? fecha = null;

      // An empty vigencia skips the conversion, so fecha.Value throws InvalidOperationException. A
      // non-empty value is parsed using the current culture's date rules.
      if (this._responseLogin?.vigencia != "")
      {
        fecha = Convert.ToDateTime(this._responseLogin.vigencia);
      }
      return fecha.Value;
    }
  }
}
