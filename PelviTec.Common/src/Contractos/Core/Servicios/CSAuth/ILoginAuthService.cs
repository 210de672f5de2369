using PelviTec.Common.Model;

using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Core.Servicios.CSAuth
{
    /// <summary>
    /// Interface para metodos de Login
    /// </summary>
    public interface ILoginAuthService
    {
        /// <summary>
        /// Ejecuta el login
        /// </summary>
        /// <param name="login"></param>
        /// <returns></returns>
        Task loginAsync(CredencialModel login);

        /// <summary>
        /// Ejecuta el login
        /// </summary>
        /// <param name="login"></param>
        /// <returns></returns>
        void login(CredencialModel login);

        /// <summary>
        /// Determina si el usuario y password estan logeados
        /// </summary>
        /// <returns></returns>
        Task<bool> isLoginAsync();

        /// <summary>
        /// Determina si el usuario sta loggeado pero sin adivinar la fecha de expiracion
        /// </summary>
        /// <returns></returns>
        Task<bool> isLoginSinCerrarSesionAsync();

        /// <summary>
        /// Determina si el usuario y password estan logeados
        /// </summary>
        /// <returns></returns>
        bool isLogin();

        /// <summary>
        /// Determina si el Token esta vigente
        /// </summary>
        /// <returns></returns>
        Task<bool> isTokenVencidoAsync();

        /// <summary>
        /// Renueva el Token y actualiza su fecha de expiracion en la DB
        /// </summary>
        /// <returns></returns>
        Task isRenovarTokenAsync();

        /// <summary>
        /// Retorna el valor del token desde SQLITE
        /// </summary>
        /// <returns></returns>
        Task<string> getTokenAsync();

        /// <summary>
        /// Returns the stored user for the current session.
        /// </summary>
        Task<string> getUsuarioAsync();

        /// <summary>
        /// Token expiry check without the hour-based margin used by isTokenVencidoAsync, judging by
        /// its name only.
        /// </summary>
        Task<bool> isTokenVencidoSinHorasAsync();

    }
}
