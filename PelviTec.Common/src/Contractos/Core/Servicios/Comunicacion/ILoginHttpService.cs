using PelviTec.Common.Contractos.Core.Servicios.Comunicacion.Impl;
using PelviTec.Common.Model;

using System.Net.Http;
using System.Threading.Tasks;


namespace PelviTec.Common.Contractos.Core.Servicios.Comunicacion
{
    /// <summary>
    /// Inicio de sesion
    /// </summary>
    public interface ILoginHttpService
    {
        /// <summary>
        /// Enviar peticion al servicio de login para obtener el token
        /// </summary>
        /// <param name="credencialModel"></param>
        /// <returns></returns>
        Task<ILoginHttpImpl> enviarAsync(CredencialModel credencialModel);

        /// <summary>
        /// Enviar peticion al servicio de login para obtener el token
        /// </summary>
        /// <param name="credencialModel"></param>
        /// <returns></returns>
        ILoginHttpImpl enviar(CredencialModel credencialModel);

        /// <summary>
        /// Exchanges an existing token for a new one. The result carries the new token and its
        /// expiry, the same as a fresh login.
        /// </summary>
        Task<ILoginHttpImpl> refreshTokenAsync(string token);


    }
}
