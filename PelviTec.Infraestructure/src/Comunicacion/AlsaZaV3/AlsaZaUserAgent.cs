/*
 * Sends one HTTP request described by a Request and turns the reply into a Response, in an async
 * and a blocking form that follow the same steps. enviar and enviarAsync build an HttpWebRequest
 * with a fixed user agent, a content type from contentTypeLoad and an api-key header, and for
 * form-encoded non-GET requests they write the body. They then apply an optional proxy and hand
 * the request to openRaw or openRawAsync. Those read the reply as UTF-8 text, accept a 401 that
 * has a body as a result, rethrow other failures and call close() in a finally block. The request
 * and response live in instance fields that each call overwrites.
 */
using System;
using System.Collections.Generic;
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
    public class AlsaZaUserAgent : IAlsaZaUserAgent
    {

        /// <summary>
        /// The current call's request; each enviar or enviarAsync replaces it, and contentTypeLoad
        /// writes into it, so it must be set before that method runs.
        /// </summary>
        private HttpWebRequest httpWebRequest;
        /// <summary>
        /// The current call's response, read by close(); because this and the request are shared
        /// per instance, calls on one instance must not overlap.
        /// </summary>
        private HttpWebResponse httpWebResponse;
        private StreamReader streamReader;


        public AlsaZaUserAgent()
        {
            this.httpWebRequest = null;
            this.httpWebResponse = null;
            this.streamReader = null;
        }

        public async Task<Response> enviarAsync(Request request)
        {
            // GET requests send no body: ContentLength is fixed at zero and no form encoding runs.
            if (request.HttpMethod == HttpMethod.GET)
            {
                this.httpWebRequest = (HttpWebRequest)WebRequest.Create(request.Uri.AbsoluteUri);
                httpWebRequest.Method = request.HttpMethod.ToString();
                httpWebRequest.UserAgent = "AlsaZa Desktop V3";
                httpWebRequest.ContentLength = 0;

                contentTypeLoad(request);

                // ApiKey and Token go into the same api-key header, so when both are present the
                // Token written next replaces the ApiKey.
                if (!String.IsNullOrWhiteSpace(request.ApiKey))
                {
                    httpWebRequest.Headers["api-key"] = request.ApiKey;
                }

                if (!String.IsNullOrWhiteSpace(request.Token))
                {
                    httpWebRequest.Headers["api-key"] = request.Token;
                }
            }
            else
            {
                this.httpWebRequest = (HttpWebRequest)WebRequest.Create(request.Uri.AbsoluteUri);
                httpWebRequest.Method = request.HttpMethod.ToString();
                contentTypeLoad(request);
                httpWebRequest.UserAgent = "AlsaZa Desktop V3";

                // A non-null CredencialModel takes precedence: its Apikey fills the header and the
                // Request's Token and ApiKey are not used.
                if (request.CredencialModel != null)
                {
                    httpWebRequest.Headers["api-key"] = request?.CredencialModel?.Apikey;
                    // A form body written below replaces this zero with the real byte count.
                    httpWebRequest.ContentLength = 0;
                }else if (!string.IsNullOrWhiteSpace(request.Token))
                {
                    if(!String.IsNullOrWhiteSpace(request.ApiKey))
                    {
                        httpWebRequest.Headers["api-key"] = request.ApiKey;
                    }
                    httpWebRequest.Headers["api-key"] = request.Token;
                    httpWebRequest.ContentLength = 0;
                }

                // Only X_WWW_FORM_URLENCODED writes a body, and it must be written here, before
                // openRawAsync asks for the response; any other media type sends the request
                // without one.
                switch (request.MediaType)
                {
                    case MediaType.X_WWW_FORM_URLENCODED:
                        await this.handleFormEncodedAsync(httpWebRequest, request.Entity);
                        break;
                }
            }

            // Redirects are not followed, so a 3xx reply comes back from openRawAsync as the
            // result.
            httpWebRequest.AllowAutoRedirect = false;
            // Cleared so that if the request fails before any response exists, close() does not
            // close the previous call's response again.
            httpWebResponse = null;

            if (request.Proxy != null)
            {
                // The proxy is applied only for the exact string "true"; "True" or any other value
                // leaves the request's default proxy in place.
                if (request.Proxy.IsProxy == "true")
                {
                    httpWebRequest.Proxy = getProxy(request.Proxy.Host, request.Proxy.getPortInt());
                }
            }

            RawResponse rawResponse = await openRawAsync(httpWebRequest);

            // The RawResponse holds the status name (e.g. "OK") in Contenido and the body text in
            // Value, so the Response receives body, status name and numeric code in that order.
            Response response = new Response(rawResponse.Value, rawResponse.Contenido, rawResponse.Codigo);

          

            return response;
        }

        public Response enviar(Request request)
        {

            if (request.HttpMethod == HttpMethod.GET)
            {
                this.httpWebRequest = (HttpWebRequest)WebRequest.Create(request.Uri.AbsoluteUri);
                httpWebRequest.Method = request.HttpMethod.ToString();
                httpWebRequest.UserAgent = "AlsaZa Desktop V3";

                contentTypeLoad(request);

                // In this path ApiKey is written last, so it replaces the Token when both are set.
                if (!String.IsNullOrWhiteSpace(request.Token))
                {
                    httpWebRequest.Headers["api-key"] = request.Token;
                }

                if (!String.IsNullOrWhiteSpace(request.ApiKey))
                {
                    httpWebRequest.Headers["api-key"] = request.ApiKey;
                }
            }
            else
            {
                this.httpWebRequest = (HttpWebRequest)WebRequest.Create(request.Uri.AbsoluteUri);
                httpWebRequest.Method = request.HttpMethod.ToString();
                contentTypeLoad(request);
                httpWebRequest.UserAgent = "AlsaZa Desktop V3";

                if (request.CredencialModel != null)
                {
                     httpWebRequest.Headers["api-key"] = request?.CredencialModel?.Apikey;
                    httpWebRequest.ContentLength = 0;
                }
                else if (!string.IsNullOrWhiteSpace(request.Token))
                {
                    // As in the async path: the Token, and a body length of zero.
                    httpWebRequest.Headers["api-key"] = request.Token;
                    httpWebRequest.ContentLength = 0;
                }

                // The blocking handleFormEncoded opens the request stream and writes the body;
                // this has to happen before openRaw calls GetResponse.
                switch (request.MediaType)
                {
                    case MediaType.X_WWW_FORM_URLENCODED:
                        this.handleFormEncoded(httpWebRequest, request.Entity);
                        break;
                }
            }

            httpWebRequest.AllowAutoRedirect = false;
            httpWebResponse = null;

            if (request.Proxy != null)
            {
                if (request.Proxy.IsProxy == "true")
                {
                    httpWebRequest.Proxy = getProxy(request.Proxy.Host, request.Proxy.getPortInt());
                }
            }

            RawResponse rawResponse = openRaw(httpWebRequest);

            Response response = new Response(rawResponse.Value, rawResponse.Contenido, rawResponse.Codigo);

            return response;
        }

        /// <summary>
        /// Builds "k1=v1&amp;k2=v2&amp;" with a trailing '&amp;', each key and value URL-encoded, so
        /// a '&amp;' or '=' inside them stays in its value. Example: {a=1,b=2} gives
        /// "a=1&amp;b=2&amp;", which is 8 bytes.
        /// </summary>
        private async Task handleFormEncodedAsync(HttpWebRequest httpWebRequest, Dictionary<string, string> entity)
        {
            StringBuilder builder = new StringBuilder();

            // A null entity writes no body and leaves ContentLength as the caller set it; an empty
            // dictionary still opens the request stream and writes 0 bytes.
            if (entity == null)
            {
                return;
            }

            foreach (KeyValuePair<string, string> kvp in entity)
            {
                builder.Append(WebUtility.UrlEncode(kvp.Key) + "=" + WebUtility.UrlEncode(kvp.Value) + "&");
            }

            byte[] byteArray = Encoding.UTF8.GetBytes(builder.ToString());
            // ContentLength must be set before the request stream is opened, because
            // HttpWebRequest rejects changes afterwards; UrlEncode output is ASCII, so the byte
            // count equals the string length.
            httpWebRequest.ContentLength = byteArray.Length;

            Stream dataStream = await httpWebRequest.GetRequestStreamAsync();
            await dataStream.WriteAsync(byteArray, 0, byteArray.Length);
            dataStream.Close();
        }

        private void handleFormEncoded(HttpWebRequest httpWebRequest, Dictionary<string, string> entity)
        {
            StringBuilder builder = new StringBuilder();

            if (entity == null)
            {
                return;
            }

            foreach (KeyValuePair<string, string> kvp in entity)
            {
                // UrlEncode turns a space into '+', so {q="a b"} becomes "q=a+b&", 6 bytes.
                builder.Append(WebUtility.UrlEncode(kvp.Key) + "=" + WebUtility.UrlEncode(kvp.Value) + "&");
            }

            var byteArray = Encoding.UTF8.GetBytes(builder.ToString());
            httpWebRequest.ContentLength = byteArray.Length;

            Stream dataStream = httpWebRequest.GetRequestStream();
            dataStream.Write(byteArray, 0, byteArray.Length);
            dataStream.Close();
        }

        /// <summary>
        /// Sets Content-Type from ContentTypeEnum: PDF and XML get their own types and any other
        /// value becomes application/json.
        /// </summary>
        private void contentTypeLoad(Request request)
        {
            if (request.ContentTypeEnum == ContentTypeEnum.PDF)
            {
                this.httpWebRequest.ContentType = "application/pdf";
            }
            else if (request.ContentTypeEnum == ContentTypeEnum.XML)
            {
                this.httpWebRequest.ContentType = "application/xml";
            }
            else
            {
                this.httpWebRequest.ContentType = "application/json";
            }
        }

        /// <summary>
        /// Returns a RawResponse for any reply the request does not throw on, and for a 401 whose
        /// body is not blank; every other failure leaves as an exception after close() has run.
        /// Example: a 404 raises a WebException with status NotFound, which is not Unauthorized, so
        /// a new WebException is thrown.
        /// </summary>
        private async Task<RawResponse> openRawAsync(HttpWebRequest request)
        {
            RawResponse rawResponse = null;
            try
            {
                try
                {
                    httpWebResponse = (HttpWebResponse)await request.GetResponseAsync();
                    int code = (int) httpWebResponse.StatusCode;
                    string mensajeCode = httpWebResponse.StatusCode.ToString();
                    // The body is decoded as UTF-8 whatever charset the server declares.
                    streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);

                    var responseFromServer = await streamReader.ReadToEndAsync();

                    rawResponse = new RawResponse(mensajeCode, code, responseFromServer);

                }
                catch (WebException webEx)
                {
                    // Kept so that close() in the finally also releases an error response.
                    httpWebResponse = (HttpWebResponse)webEx.Response;
                    // code is null when the exception carries no response, as with a timeout; null
                    // never equals Unauthorized, so that case takes the rethrow branch.
                    HttpStatusCode? code = ((HttpWebResponse) webEx?.Response)?.StatusCode;
                    string mensajeCode = ((HttpWebResponse) webEx?.Response)?.StatusCode.ToString();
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
                            // A 401 with an empty or whitespace-only body is not turned into a
                            // result.
                            throw new WebException(webEx.Message);
                        }
                    }
                    else
                    {
                        // The new WebException keeps only the message, so the caller sees neither
                        // the status nor the body of the failed reply.
                        throw new WebException(webEx.Message);
                    }
                }
            }
            finally
            {
               
                // The response is always closed, including on rethrow and for an error response
                // stored inside the WebException.
                this.close();
            }

            return rawResponse;
        }

        private RawResponse openRaw(HttpWebRequest request)
        {
            RawResponse rawResponse = null;

            try
            {
                try
                {
                    httpWebResponse = (HttpWebResponse)request.GetResponse();
                    int code = (int)httpWebResponse.StatusCode;
                    string mensajeCode = httpWebResponse.StatusCode.ToString();
                    streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);

                    string responseFromServer = streamReader.ReadToEnd();

                    rawResponse = new RawResponse(mensajeCode, code, responseFromServer);

                }
                catch (WebException webEx)
                {
                    httpWebResponse = (HttpWebResponse)webEx.Response;
                    HttpStatusCode? code = ((HttpWebResponse)webEx?.Response)?.StatusCode;
                    string mensajeCode = ((HttpWebResponse)webEx?.Response)?.StatusCode.ToString();
                    if (code == HttpStatusCode.Unauthorized)
                    {
                        streamReader = new StreamReader(((HttpWebResponse)webEx.Response).GetResponseStream(), Encoding.UTF8);

                        var responseFromServer = streamReader.ReadToEnd();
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
                catch (Exception)
                {
                    throw;
                }
            }finally
            {
              
                this.close();
            }

            return rawResponse;
        }

        /// <summary>
        /// Builds a proxy from host and port alone, with no credentials.
        /// </summary>
        private IWebProxy getProxy(string host, int port)
        {
            return new WebProxy(host, port);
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
                // The new IOException carries only the message of the one caught.
                throw new System.IO.IOException(ioe.Message);
            }
        }
    }

}
