/*
 * Downloads a resource over HTTP, saves the response body to the file at request.PathSalida and
 * returns a Response built from the status name, the numeric status code and the body text.
 * enviarAsync configures an HttpWebRequest and passes it to openRawAsync. openRawAsync fetches the
 * response, writes the file, wraps the outcome and releases the response through close() in its
 * finally block. The request, response and reader live in instance fields that all three methods
 * share, so overlapping calls on one instance use the same fields.
 */
using PelviTec.Common.Contractos.Infraestructura.Http;
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model.Http;
using PelviTec.Infraestructure.Comunicacion.AlsaZaV3.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace PelviTec.Infraestructure.Comunicacion.AlsaZaV3
{
    public class AlsaZaPDFUserAgent : IAlsaZaPDFUserAgent
    {
        HttpWebRequest httpWebRequest;
        HttpWebResponse httpWebResponse;
        StreamReader streamReader;

        public AlsaZaPDFUserAgent()
        {
            httpWebRequest = null;
            httpWebResponse = null;
            streamReader = null;
        }

        public async Task<Response> enviarAsync(Request request)
        {
            // Every call builds its own request with the given method (GET from
            // RequestAlsaZaFactory.newPDF), so no earlier request is sent again.
            httpWebRequest = (HttpWebRequest)WebRequest.Create(request.Uri.AbsoluteUri);
            httpWebRequest.Method = request.HttpMethod.ToString();
            httpWebRequest.UserAgent = "AlsaZa Desktop V3";
            httpWebRequest.ContentType = "application/pdf";

            // A null or blank token sends no api-key header at all.
            if (!String.IsNullOrWhiteSpace(request.Token))
            {
                httpWebRequest.Headers["api-key"] = request.Token;
            }

            // With redirects turned off, a 3xx answer is not followed.
            httpWebRequest.AllowAutoRedirect = false;
            // Cleared so that, when a call fails without any response, such as on a
            // non-WebException, close() cannot close the previous call's response.
            httpWebResponse = null;

            if (request.Proxy != null)
            {
                // The comparison is ordinal and case-sensitive, so only the exact text "true"
                // routes the request through the proxy. A null Proxy or any other value connects
                // directly.
                if (request.Proxy.IsProxy == "true")
                {
                    httpWebRequest.Proxy = getProxy(request.Proxy.Host, request.Proxy.Port);
                }
            }

            var response = await openRawAsync(httpWebRequest, request.PathSalida);

            return new Response(response.Value, response.Contenido, response.Codigo);
        }

        private IWebProxy getProxy(string host, int port)
        {
            return new WebProxy(host, port);
        }

        /// <summary>
        /// On success it writes the body to pathSalida. A WebException yields a result only for a
        /// 401 with a non-blank body and is otherwise rethrown, and any other exception type
        /// propagates unchanged. The response is closed on every path.
        /// </summary>
        private async Task<RawResponse> openRawAsync(HttpWebRequest request, string pathSalida)
        {
            RawResponse rawResponse = null;

            try
            {
                httpWebResponse = (HttpWebResponse)await request.GetResponseAsync();
                int code = (int)httpWebResponse.StatusCode;
                var mensajeCode = httpWebResponse.StatusCode.ToString();

                streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);

                // File.Create replaces an existing file. A missing folder raises
                // DirectoryNotFoundException, which the WebException handler does not catch.
                using (FileStream stream = File.Create(pathSalida))
                httpWebResponse.GetResponseStream().CopyTo(stream);

                string responseFromServer = await streamReader.ReadToEndAsync();
                rawResponse = new RawResponse(mensajeCode, code, responseFromServer);
            }
            catch (WebException ex)
            {
                // Response is null when no answer arrived, as after a name-resolution failure or a
                // timeout, so httpResponse is null and the else branch rethrows.
                HttpWebResponse httpResponse = (HttpWebResponse)ex?.Response;
                // Kept so that close() in the finally also releases an error response.
                httpWebResponse = httpResponse;
                var mensajeCode = (ex as WebException)?.Response != null ? ((HttpWebResponse)(ex as WebException)?.Response)?.StatusCode.ToString() : null;

                //Solo si regresa un 401 el error... que intente leer el contenido...
                if (httpResponse?.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // A 401 with a body returns RawResponse("Unauthorized", 401, body) instead of
                    // throwing, so the caller can read the server's message.
                    streamReader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8);
                    string responseFromServer = await streamReader.ReadToEndAsync();
                    if (!string.IsNullOrWhiteSpace(responseFromServer))
                    {
                        rawResponse = new RawResponse(mensajeCode, (int)httpResponse.StatusCode, responseFromServer);
                    }
                    else
                    {
                        // An empty 401 body is treated like any other failure and rethrown as a
                        // new WebException that keeps the status, the response and the cause.
                        throw new System.Net.WebException(ex.Message, ex, ex.Status, ex.Response);
                    }
                }
                else {
                   // Covers every status other than 401, such as 404 or 500, and failures with no
                   // response at all. The original exception becomes the inner exception.
                   throw new System.Net.WebException(ex.Message, ex, ex.Status, ex.Response);
                }
            }
            finally
            {
                close();
            }

            return rawResponse;
        }

        /// <summary>
        /// Closes only the response, not streamReader. An IOException is rethrown with its message
        /// but without the original exception attached.
        /// </summary>
        public void close()
        {
            try
            {
                if (httpWebResponse != null)
                {
                    httpWebResponse.Close();
                }
            }
            catch (IOException ex)
            {
                throw new IOException(ex.Message);
            }

        }
    }
}
