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
    public interface IAlsaZaUserAgent
    {

        /// <summary>
        /// Enviar peticion asincronica
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<Response> enviarAsync(Request request);


        /// <summary>
        /// Enviar peticion sincrona
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Response enviar(Request request);

    }
}
