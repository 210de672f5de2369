// Stand-in for the invoice validation web API, which can't be had here. It listens on 127.0.0.1
// and answers the requests that RequestAlsaZaFactory builds from the invoices listed in
// datos/comprobantes.json and the files under datos/archivos.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace ApiValidacion
{
    public class ServidorApi : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _carpetaDatos;
        private readonly HashSet<string> _apikeys;
        private readonly ConcurrentDictionary<string, DateTime> _tokens = new ConcurrentDictionary<string, DateTime>();

        public ServidorApi(int puerto, string carpetaDatos, IEnumerable<string> apikeys)
        {
            _carpetaDatos = carpetaDatos;
            _apikeys = new HashSet<string>(apikeys);
            _listener.Prefixes.Add("http://127.0.0.1:" + puerto + "/");
            _listener.Start();
            _listener.BeginGetContext(atender, null);
        }

        private void atender(IAsyncResult resultado)
        {
            HttpListenerContext contexto;
            try
            {
                contexto = _listener.EndGetContext(resultado);
                _listener.BeginGetContext(atender, null);
            }
            catch (Exception)
            {
                return; // detenido
            }
            try
            {
                responder(contexto.Request, contexto.Response);
            }
            catch (Exception ex)
            {
                escribir(contexto.Response, 500, "application/json", JsonConvert.SerializeObject(new { message = ex.Message }));
            }
        }

        private void responder(HttpListenerRequest peticion, HttpListenerResponse respuesta)
        {
            string ruta = peticion.Url.AbsolutePath;
            string llave = peticion.Headers["api-key"] ?? "";
            var q = peticion.QueryString;

            if (peticion.HttpMethod == "POST" && ruta == "/v2/Cuenta/Integracion/Login")
            {
                if (_apikeys.Contains(llave)) nuevoToken(respuesta);
                else escribirJson(respuesta, 401, new { message = "La api-key no es valida" });
                return;
            }
            if (peticion.HttpMethod == "POST" && ruta == "/v2/Cuenta/RefreshToken")
            {
                if (_tokens.TryRemove(llave, out _)) nuevoToken(respuesta);
                else escribirJson(respuesta, 401, new { message = "El token no es valido" });
                return;
            }
            if (!_tokens.TryGetValue(llave, out DateTime vigencia) || vigencia < DateTime.Now)
            {
                escribirJson(respuesta, 401, new { message = "Token no valido o vencido" });
                return;
            }
            switch (ruta)
            {
                case "/v1/Sincronizar/Comprobantes":
                    int cantidad = int.Parse(q["Cantidad"]);
                    escribir(respuesta, 200, "application/json", new JArray(delPeriodo(q).Skip((int.Parse(q["Pagina"]) - 1) * cantidad).Take(cantidad)).ToString());
                    break;
                case "/v1/Sincronizar/Comprobantes/Count":
                    escribirJson(respuesta, 200, new { encontrados = delPeriodo(q).Count() });
                    break;
                case "/v1/Archivos/Integracion/XML":
                case "/v1/Archivos/Integracion/PDF":
                    string archivo = Path.Combine(_carpetaDatos, "archivos", q["keyNameAWS"] ?? "");
                    if (File.Exists(archivo))
                        escribir(respuesta, 200, ruta.EndsWith("XML") ? "application/xml" : "application/pdf", File.ReadAllBytes(archivo));
                    else
                        escribirJson(respuesta, 404, new { message = "No existe el archivo " + q["keyNameAWS"] });
                    break;
                default:
                    escribirJson(respuesta, 404, new { message = "No existe " + ruta });
                    break;
            }
        }

        /// <summary>
        /// Comprobantes con fechaEmision entre FechaInicio y FechaFinal, por fecha
        /// </summary>
        private IEnumerable<JToken> delPeriodo(System.Collections.Specialized.NameValueCollection q)
        {
            DateTime inicio = DateTime.Parse(q["FechaInicio"], CultureInfo.InvariantCulture);
            DateTime final = DateTime.Parse(q["FechaFinal"], CultureInfo.InvariantCulture);
            var comprobantes = JArray.Parse(File.ReadAllText(Path.Combine(_carpetaDatos, "comprobantes.json")));
            return comprobantes.Where(c => (DateTime)c["fechaEmision"] >= inicio && (DateTime)c["fechaEmision"] <= final)
                               .OrderBy(c => (DateTime)c["fechaEmision"]);
        }

        private void nuevoToken(HttpListenerResponse respuesta)
        {
            string token = Guid.NewGuid().ToString("N");
            DateTime vigencia = DateTime.Now.AddHours(1);
            _tokens[token] = vigencia;
            escribirJson(respuesta, 200, new { token, vigencia = vigencia.ToString("yyyy-MM-ddTHH:mm:ss"), message = "Sesion iniciada" });
        }

        private static void escribirJson(HttpListenerResponse respuesta, int codigo, object cuerpo)
        {
            escribir(respuesta, codigo, "application/json", JsonConvert.SerializeObject(cuerpo));
        }

        private static void escribir(HttpListenerResponse respuesta, int codigo, string tipo, string cuerpo)
        {
            escribir(respuesta, codigo, tipo, Encoding.UTF8.GetBytes(cuerpo));
        }

        private static void escribir(HttpListenerResponse respuesta, int codigo, string tipo, byte[] cuerpo)
        {
            respuesta.StatusCode = codigo;
            respuesta.ContentType = tipo;
            respuesta.ContentLength64 = cuerpo.Length;
            respuesta.OutputStream.Write(cuerpo, 0, cuerpo.Length);
            respuesta.Close();
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
