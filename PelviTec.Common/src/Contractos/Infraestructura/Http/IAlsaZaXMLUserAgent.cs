using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model.Http;

using System.Data.SqlClient;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Infraestructura.Http
{
    /// <summary>
    /// Definir metodos para enviar peticiones relacionada a la validacion de CFDI consumiendo su recursos
    /// </summary>
    public interface IAlsaZaXMLUserAgent
    {
        /// <summary>
        /// Enviar peticion asincronica
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<Response> enviarAsync(Request request);



    }
}
