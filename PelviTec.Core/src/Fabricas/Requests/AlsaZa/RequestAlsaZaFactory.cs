/*
 * Builds Request objects for the remote API: comprobante page sync, comprobante count, login,
 * token refresh, and XML and PDF file download. Each method starts from newBaseURIBuilder and then
 * replaces the scheme and host, taking them from Configuracion.API when IsActivado is true or from
 * the instance's wsSchema and wsHost otherwise. It then sets a fixed path, adds query parameters
 * where needed, and attaches the token, proxy and output data. The configuration and its API must
 * be non-null before any request method runs, because API is read without a null check.
 */
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Utilerias;
using System;
using System.Collections.Specialized;
using System.Web;
using PelviTec.Common.Model.Http;

namespace PelviTec.Core.Fabricas.Requests.AlsaZa
{
    public class RequestAlsaZaFactory
    {
        /// <summary>
        /// These defaults are public, static and mutable, so any change affects every factory
        /// instance created afterwards. They stand in for null or zero constructor arguments.
        /// </summary>
        public static String HOST_DEFAULT = "api.validacion.example";
        public static String PATH_DEFAULT = "";
        public static String SCHEMA_DEFAULT = Uri.UriSchemeHttps;
        /// <summary>
        /// This field is never assigned here, so it keeps the int default of 0, and a wsPort of 0
        /// maps to 0 unless PORT_DEFAULT is set elsewhere.
        /// </summary>
        public static int PORT_DEFAULT;
        /// <summary>
        /// Sent as the Cantidad query value on each sync page request.
        /// </summary>
        private static String NUMERO_REGISTROS_POR_PAGINA = "100";
        private string wsSchema;
        private string wsHost;
        private string wsMethod = "";
        private string wsPath;
        private int wsPort;
        private readonly Configuracion _configuracion;
        /// <summary>
        /// A null schema, host or path and a zero port fall back to the static defaults. wsMethod
        /// is stored exactly as given, including null.
        /// </summary>
        public RequestAlsaZaFactory(Configuracion configuracion,
            string wsSchema = null,
            string wsHost = null,
            string wsPath = null,
            int wsPort = 0,
            string wsMethod = null)
        {
            this.wsSchema = wsSchema == null ? SCHEMA_DEFAULT : wsSchema;
            this.wsHost = wsHost == null ? HOST_DEFAULT : wsHost;
            this.wsPath = wsPath == null ? PATH_DEFAULT : wsPath;
            this.wsPort = wsPort == 0 ? PORT_DEFAULT : wsPort;
            _configuracion = configuracion;
            this.wsMethod = wsMethod;
        }
        protected UriBuilder newBaseURIBuilder()
        {
            return newBaseURIBuilder("", null, null);
        }
        protected UriBuilder newBaseURIBuilder(String path, String wsSchema = null, String wsHost = null)
        {
            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Scheme = wsSchema == null ? this.wsSchema : wsSchema;
            uriBuilder.Host = wsHost == null ? this.wsHost : wsHost;
            if (this.wsHost !=  "www.facturas.example")
            {
                uriBuilder.Path = path;
            } else {
                uriBuilder.Path = wsPath + path;
            }
            return uriBuilder;
        }
        /// <summary>
        /// Builds a GET request for one page of comprobantes between two dates. Example: pagina 2
        /// produces Pagina=2&amp;Cantidad=100 along with the two formatted dates, all URL-encoded.
        /// </summary>
        public Request solicitudComprobantes(DateTime fechaInicial, DateTime fechaFinal, int pagina, String token){
            NameValueCollection queryString = new NameValueCollection();
            UriBuilder uriBuilder = newBaseURIBuilder();
            if (_configuracion.API.IsActivado)
            {
                uriBuilder.Scheme = _configuracion.API.Protocol;
                uriBuilder.Host = _configuracion.API.Host;
                // The port is set only when one is configured; otherwise the builder keeps the
                // scheme's default port. A non-numeric value makes Convert.ToInt32 throw
                // FormatException, and a value outside the int range throws OverflowException.
                if (!string.IsNullOrWhiteSpace(_configuracion.API.Port))
                {
                    uriBuilder.Port = Convert.ToInt32(_configuracion.API.Port);
                }
                // This assignment replaces whatever path newBaseURIBuilder set.
                uriBuilder.Path = "/v1/Sincronizar/Comprobantes";
            }
            else
            {
                // In this branch the port stays at the builder's default, so only the scheme and
                // host change.
                uriBuilder.Scheme = wsSchema;
                uriBuilder.Host = wsHost;
                uriBuilder.Path = "/v1/Sincronizar/Comprobantes";
            }
            // The collection returned by ParseQueryString is used because its ToString produces an
            // encoded key=value&... string, which a plain NameValueCollection does not. The new
            // NameValueCollection created above is replaced here.
            queryString = HttpUtility.ParseQueryString(uriBuilder.Query);
            // DateUtil turns the dates into strings, using separate helpers for the start and end
            // bounds. Set replaces any value already stored under the key.
            queryString.Set("FechaInicio", DateUtil.convertDateTimeToStringCultureInfoFormat_yyyy_MM_dd_00_00_00(fechaInicial));
            queryString.Set("FechaFinal", DateUtil.convertDateTimeToStringCultureInfoFormat_yyyy_MM_dd_23_59_59(fechaFinal));
            queryString.Set("Pagina", pagina.ToString());
            queryString.Set("Cantidad", NUMERO_REGISTROS_POR_PAGINA);
            uriBuilder.Query = queryString.ToString();
            // Building the URI from uriBuilder.ToString() throws UriFormatException if the
            // configured scheme or host produce an invalid URI.
            Uri url = new Uri(uriBuilder.ToString());
            Request request = new Request(url, HttpMethod.GET);
            request.Token = token;
            // The proxy is copied from the configuration and may be null.
            request.Proxy = _configuracion?.Proxy;
            return request; 
        }
        /// <summary>
        /// Login is a POST request with no token; the credentials travel in the request's
        /// CredencialModel.
        /// </summary>
        public Request newLogin(CredencialModel credencialModel)
        {
            UriBuilder uriBuilder = newBaseURIBuilder();
            if (_configuracion.API.IsActivado)
            {
                uriBuilder.Scheme = _configuracion.API.Protocol;
                uriBuilder.Host = _configuracion.API.Host;
                if (!string.IsNullOrWhiteSpace(_configuracion.API.Port))
                {
                    uriBuilder.Port = Convert.ToInt32(_configuracion.API.Port);
                }
                uriBuilder.Path = "/v2/Cuenta/Integracion/Login";
            }
            else
            {
                uriBuilder.Scheme = wsSchema;
                uriBuilder.Host = wsHost;
                uriBuilder.Path =  "/v2/Cuenta/Integracion/Login";
            }
            Uri url = new Uri(uriBuilder.ToString());
            Request request = new Request(url, HttpMethod.POST);
            request.CredencialModel = credencialModel;
            request.Proxy = _configuracion?.Proxy;
            return request;
        }

        /// <summary>
        /// Uses the same date parameters as solicitudComprobantes, but against the Count path and
        /// without the Pagina and Cantidad parameters.
        /// </summary>
        public Request getTotalComprobantes(String token, DateTime fechaInicial, DateTime fechaFinal)
        {
            UriBuilder builder = newBaseURIBuilder();
            NameValueCollection queryString = new NameValueCollection();
            if (_configuracion.API.IsActivado)
            {
                builder.Scheme = _configuracion.API.Protocol;
                builder.Host = _configuracion.API.Host;
                if (!string.IsNullOrWhiteSpace(_configuracion.API.Port))
                {
                    builder.Port = Convert.ToInt32(_configuracion.API.Port);
                }
                builder.Path = "/v1/Sincronizar/Comprobantes/Count";
            }
            else
            {
                builder.Scheme = wsSchema;
                builder.Host = wsHost;
                builder.Path =  "/v1/Sincronizar/Comprobantes/Count" ;
            }
            queryString = HttpUtility.ParseQueryString(builder.Query);
            queryString.Set("FechaInicio", DateUtil.convertDateTimeToStringCultureInfoFormat_yyyy_MM_dd_00_00_00(fechaInicial));
            queryString.Set("FechaFinal", DateUtil.convertDateTimeToStringCultureInfoFormat_yyyy_MM_dd_23_59_59(fechaFinal));
            builder.Query = queryString.ToString();
            Uri url = new Uri(builder.ToString());
            Request request = new Request(url, HttpMethod.GET);
            request.Token = token;
            request.Proxy = _configuracion?.Proxy;
            return request;
        }
        /// <summary>
        /// Refresh is a POST request that carries only the current token, and no query string is
        /// added.
        /// </summary>
        public Request newRefreshToken(String token)
        {
            UriBuilder builder = newBaseURIBuilder();

            if (_configuracion.API.IsActivado)
            {
                builder.Scheme = _configuracion.API.Protocol;
                builder.Host = _configuracion.API.Host;
                if (!string.IsNullOrWhiteSpace(_configuracion.API.Port))
                {
                    builder.Port = Convert.ToInt32(_configuracion.API.Port);
                }
                builder.Path = "/v2/Cuenta/RefreshToken";
            }
            else
            {
                builder.Scheme = wsSchema;
                builder.Host = wsHost;
                builder.Path =  "/v2/Cuenta/RefreshToken";
            }
            Uri url = new Uri(builder.ToString());
            Request request = new Request(url, HttpMethod.POST);
            request.Token = token;
            request.Proxy = _configuracion?.Proxy;
            return request;
        }

        /// <summary>
        /// The keyNameAWS parameter carries the caller's key as given, and the query collection
        /// encodes it. ContentTypeEnum.XML and PathSalida are set on the returned request along
        /// with the token and proxy.
        /// </summary>
        public Request newXML(string urlXML, String token, String pathSalida)
        {
            NameValueCollection queryString = new NameValueCollection();
            UriBuilder uriBuilder = newBaseURIBuilder();

            if (_configuracion.API.IsActivado)
            {
                uriBuilder.Scheme = _configuracion.API.Protocol;
                uriBuilder.Host = _configuracion.API.Host;
                if (!string.IsNullOrWhiteSpace(_configuracion.API.Port))
                {
                    uriBuilder.Port = Convert.ToInt32(_configuracion.API.Port);
                }
                uriBuilder.Path = "/v1/Archivos/Integracion/XML";
            }
            else
            {
                uriBuilder.Scheme = wsSchema;
                uriBuilder.Host = wsHost;
                uriBuilder.Path = "/v1/Archivos/Integracion/XML";
            }
            queryString = HttpUtility.ParseQueryString(uriBuilder.Query);
            queryString.Set("keyNameAWS", urlXML);
            uriBuilder.Query = queryString.ToString();
            Uri url = new Uri(uriBuilder.ToString());
            Request request = new Request(url, HttpMethod.GET);
            request.Token = token;
            request.ContentTypeEnum = ContentTypeEnum.XML;
            request.PathSalida = pathSalida;
            request.Proxy = _configuracion?.Proxy;
            return request;
        }

        /// <summary>
        /// Works the same way as newXML, except that it uses the PDF path and ContentTypeEnum.PDF.
        /// </summary>
        public Request newPDF(string urlPDF, String token, String pathSalida)
        {
            NameValueCollection queryString = new NameValueCollection();
            UriBuilder uriBuilder = newBaseURIBuilder();
            if (_configuracion.API.IsActivado)
            {
                uriBuilder.Scheme = _configuracion.API.Protocol;
                uriBuilder.Host = _configuracion.API.Host;
                if (!string.IsNullOrWhiteSpace(_configuracion.API.Port))
                {
                    uriBuilder.Port = Convert.ToInt32(_configuracion.API.Port);
                }
                uriBuilder.Path = "/v1/Archivos/Integracion/PDF";
            }
            else
            {
                uriBuilder.Scheme = wsSchema;
                uriBuilder.Host = wsHost;
                uriBuilder.Path =   "/v1/Archivos/Integracion/PDF";
            }
            queryString = HttpUtility.ParseQueryString(uriBuilder.Query);
            queryString.Set("keyNameAWS", urlPDF);
            uriBuilder.Query = queryString.ToString();
            Uri url = new Uri(uriBuilder.ToString());
            Request request = new Request(url, HttpMethod.GET);
            request.Token = token;
            request.ContentTypeEnum = ContentTypeEnum.PDF;
            request.PathSalida = pathSalida;
            request.Proxy = _configuracion?.Proxy;
            return request;
        }
    }
}
