/*
 * Fetches one page of receipt metadata from a remote service and keeps it for the caller. A caller
 * constructs the object with an initial list and the query dates, then awaits enviarAsync with a
 * token and a page number. After that, the caller reads the page through
 * getResponseComprobanteMetadata, getTotalComprobantesPagina and isUltimaPagina. enviarAsync
 * builds the request through the factory and sends it through the user agent under a Polly policy.
 * It then checks the status and replaces the stored list with the deserialized body, so the
 * getters reflect the most recent successful call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelviTec.Common.Contractos.Core.Servicios.Comunicacion.Impl;
using PelviTec.Common.Model;
using PelviTec.Common.Model.Http;
using PelviTec.Common.Model.Parametros;
using PelviTec.Core.Fabricas.Requests.AlsaZa;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using PelviTec.Common.Contractos.Infraestructura.Http;
using PelviTec.Common.Polly;
using Polly;

namespace PelviTec.Core.Servicios.Comunicaciones.Implementacion
{
  public class ComprobantesHttpImpl : IComprobantesHttpImpl
  {
    /// <summary>
    /// Number of records on a full page. Only isUltimaPagina compares against it.
    /// </summary>
    private static int NUMERO_REGISTROS_POR_PAGINA = 100;

    /// <summary>
    /// Current page of results, replaced as a whole by each successful enviarAsync. It can be null
    /// if the body deserializes to null.
    /// </summary>
    private List<ResponseComprobanteMetadata> _responseComprobanteMetadata;

    private readonly ParametrosConsultaComprobantes _parametrosConsultaComprobantes;
    private readonly string _token;
    private readonly int _pagina;

    private readonly RequestAlsaZaFactory _requestAlsaZaFactory;

    private readonly IAlsaZaUserAgent _iAlsaZaUserAgent;

    private IWebResponsePolicy _webResponsePolicy;
    private ConfiguracionPolly _configuracionPolly;

    public ComprobantesHttpImpl(List<ResponseComprobanteMetadata> responseComprobanteMetadata, ParametrosConsultaComprobantes parametrosConsultaComprobantes,
                                string token, int pagina, RequestAlsaZaFactory requestAlsaZaFactory, IAlsaZaUserAgent iAlsaZaUserAgent)
    {
      this._responseComprobanteMetadata = responseComprobanteMetadata;
      this._parametrosConsultaComprobantes = parametrosConsultaComprobantes;
      this._token = token;
      this._pagina = pagina;

      this._requestAlsaZaFactory = requestAlsaZaFactory;
      this._iAlsaZaUserAgent = iAlsaZaUserAgent;

      // The policy and its settings are created here rather than injected, so each instance gets
      // its own pair.
      _webResponsePolicy = new WebResponsePolicy();
      _configuracionPolly = new ConfiguracionPolly();
    }

    public List<ResponseComprobanteMetadata> getResponseComprobanteMetadata()
    {
      return this._responseComprobanteMetadata;
    }

    public int getTotalComprobantesPagina()
    {
      int total = 0;
      // A null list counts as zero records instead of throwing.
      if (_responseComprobanteMetadata != null)
      {
        total = _responseComprobanteMetadata.Count();
      }
      return total;
    }

    public bool isUltimaPagina()
    {
      // Returns true only when the page is empty. For example, 0 records gives true, while 37 or
      // 100 records give false.
      if (getTotalComprobantesPagina() != NUMERO_REGISTROS_POR_PAGINA
          &&
          getTotalComprobantesPagina() == 0)
        return true;
      else
        return false;
    }

    public async Task enviarAsync(string token, int pagina)
    {
      if (_parametrosConsultaComprobantes == null)
      {
        throw new Exception("Los parametros de consulta son requeridos");
      }

      if (String.IsNullOrWhiteSpace(token))
      {
        throw new Exception("El token es requerido");
      }

      // Only zero is rejected here; a negative page number passes on to the request.
      if (pagina == 0)
      {
        throw new Exception("El número de pagina es requerido");
      }

      Request request = _requestAlsaZaFactory.solicitudComprobantes(fechaInicial: _parametrosConsultaComprobantes.FechaInicial,
                                                                          fechaFinal: _parametrosConsultaComprobantes.FechaFinal,
                                                                          pagina: pagina, 
                                                                          token: token);

      // ExecuteAndCaptureAsync records the outcome instead of throwing. An exception from the
      // send, once the policy stops, arrives in FinalException.
      var response = await _webResponsePolicy.GetPoliciesAsync(_configuracionPolly).ExecuteAndCaptureAsync(() => _iAlsaZaUserAgent.enviarAsync(request));
      

      if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
      {
        throw response.FinalException;
      }

      // Any status other than 200 throws with the code and the raw body appended. For example, a
      // 401 gives "Código del servidor: 401" followed by the body.
      if (response.Result.Codigo != 200)
      {
        throw new Exception("Ocurrió un error al comunicarse con el servidor | Código del servidor: "+ response.Result.Codigo + response.Result.Gson);
      }

      JsonSerializerSettings serSettings = new JsonSerializerSettings();
      // Camel-case resolution matches lowercase-first JSON keys to the properties. Ignoring nulls
      // and unknown members lets empty or extra fields pass without errors.
      serSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();
      serSettings.NullValueHandling = NullValueHandling.Ignore;
      serSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
      List<ResponseComprobanteMetadata> responseConsulta = JsonConvert.DeserializeObject<List<ResponseComprobanteMetadata>>(response.Result.Gson, serSettings);

      // This line runs only after every check passes, so a failed call leaves the previous page in
      // place.
      this._responseComprobanteMetadata = responseConsulta;

    }

  }
}
