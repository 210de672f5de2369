/*
 * Sends a request with an XML content type and an optional Token in the api-key header, then saves
 * the reply body to a file at Request.PathSalida. enviarAsync configures the request and proxy;
 * openRawAsync fetches the reply, writes it with File.Create and wraps the status in a
 * RawResponse; close() releases the response in a finally block. Failures follow the rule used by
 * AlsaZaUserAgent: only a 401 with a non-blank body becomes a result.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using PelviTec.Common.Contractos.Infraestructura.Http;
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model.Http;
using PelviTec.Infraestructure.Comunicacion.AlsaZaV3.Model;

namespace PelviTec.Infraestructure.Comunicacion.AlsaZaV3
{
    /// <summary>
    /// This agent downloads a document into Request.PathSalida. It builds a new request on each call.
    /// </summary>
    public class AlsaZaXMLUserAgent: IAlsaZaXMLUserAgent
    {
        /// <summary>
        /// Per-instance state replaced on each call and read by close(), so one instance serves one
        /// call at a time.
        /// </summary>
        private HttpWebRequest httpWebRequest;
        private HttpWebResponse httpWebResponse;
        private StreamReader streamReader;

        public AlsaZaXMLUserAgent()
        {
            this.httpWebRequest = null;
            this.httpWebResponse = null;
            this.streamReader = null;
        }

        public async Task<Response> enviarAsync(Request request)
        {
            // Every call builds its own request with the given method, so no earlier request is
            // sent again.
            this.httpWebRequest = (HttpWebRequest)WebRequest.Create(request.Uri.AbsoluteUri);
            httpWebRequest.Method = request.HttpMethod.ToString();
            httpWebRequest.UserAgent = "AlsaZa Desktop V3";
            httpWebRequest.ContentType = "application/xml";
            // Only Token is sent; ApiKey and CredencialModel on the Request are not used here, and
            // no request body is written.
            if (!String.IsNullOrWhiteSpace(request.Token))
            {
                httpWebRequest.Headers["api-key"] = request.Token;
            }

            httpWebRequest.AllowAutoRedirect = false;
            // Reset so that a failure before any response exists does not make close() close the
            // previous call's response.
            httpWebResponse = null;

            if (request.Proxy != null)
            {
                // The proxy is applied only for the exact string "true".
                if (request.Proxy.IsProxy == "true")
                {
                    httpWebRequest.Proxy = getProxy(request.Proxy.Host, request.Proxy.getPortInt());
                }
            }

            RawResponse rawResponse = await openRawAsync(httpWebRequest, request.PathSalida);

            // The Response receives Value (body text), Contenido (status name) and the numeric
            // code.
            Response response = new Response(rawResponse.Value, rawResponse.Contenido, rawResponse.Codigo);

            return response;
        }

        private IWebProxy getProxy(string host, int port)
        {
            return new WebProxy(host, port);
        }

        private async Task<RawResponse> openRawAsync(HttpWebRequest request, string pathSalida)
        {
            RawResponse rawResponse = null;
            try
            {
                try
                {
                    httpWebResponse = (HttpWebResponse)await request.GetResponseAsync();
                    int code = (int)httpWebResponse.StatusCode;
                    string mensajeCode = httpWebResponse.StatusCode.ToString();
                    streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);

                    // File.Create overwrites any existing file at pathSalida, and a null or
                    // invalid path throws before the body is copied; close() still runs.
                    using (var stream = File.Create(pathSalida))
                    {
                        httpWebResponse.GetResponseStream().CopyTo(stream);
                    }
                    var responseFromServer = await streamReader.ReadToEndAsync();

                    rawResponse = new RawResponse(mensajeCode, code, responseFromServer);

                }
                catch (WebException webEx)
                {
                    // Kept so that close() in the finally also releases an error response.
                    httpWebResponse = (HttpWebResponse)webEx.Response;
                    HttpStatusCode? code = ((HttpWebResponse)webEx?.Response)?.StatusCode;
                    string mensajeCode = ((HttpWebResponse)webEx?.Response)?.StatusCode.ToString();
                    // A 401 with a non-blank body is returned as a result without writing any
                    // file; other errors rethrow a WebException that keeps only the message.
                    if (code == HttpStatusCode.Unauthorized)
                    {
                        streamReader = new StreamReader(((HttpWebResponse)webEx.Response).GetResponseStream(), Encoding.UTF8);

                        var responseFromServer = await streamReader.ReadToEndAsync();
                        if (!String.IsNullOrWhiteSpace(responseFromServer))
                        {
                            rawResponse = new RawResponse(mensajeCode, (int)code, responseFromServer);
                        }
                        else
                        {
                            throw new WebException(webEx.Message);
                        }
                    }
                    else
                    {
                        throw new WebException(webEx.Message);
                    }
                }
            }
            finally
            {

                this.close();
            }

            return rawResponse;
        }

        public void close()
        {
            try
            {
                if (this.httpWebResponse != null)
                {
                    this.httpWebResponse.Close();
                }
            }
            catch (System.IO.IOException ioe)
            {
                throw new System.IO.IOException(ioe.Message);
            }
        }
    }

}
