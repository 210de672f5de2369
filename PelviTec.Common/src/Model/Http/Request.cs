/*
 * Describes one call to the API. The address and HTTP method are fixed by the constructor, and the
 * other values are assigned afterwards as each call needs them.
 */
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model.Configuraciones;
using System;
using System.Collections.Generic;

namespace PelviTec.Common.Model.Http
{
    /// <summary>
    /// Peticion hacia la API
    /// </summary>
    public class Request
    {
        /// <summary>
        /// Only the Uri and the method are set here; Token, ApiKey, Proxy and the rest keep null or
        /// default values until assigned.
        /// </summary>
        public Request(Uri uri, HttpMethod httpMethod)
        {
            Uri = uri;
            HttpMethod = httpMethod;
        }

        public Uri Uri { get; set; }
        public HttpMethod HttpMethod { get; set; }
        public string Token { get; set; }
        public string ApiKey { get; set; }
        public Proxy Proxy { get; set; }
        public CredencialModel CredencialModel { get; set; }
        public ContentTypeEnum ContentTypeEnum { get; set; }
        public MediaType MediaType { get; set; }
        public Dictionary<string, string> Entity { get; set; }
        public string PathSalida { get; set; }
    }
}
