/*
 * Exposes the result of a login request: the raw response, the token and its expiry time.
 */
using PelviTec.Common.Model.Http;

using System;
using System.Net.Http;

namespace PelviTec.Common.Contractos.Core.Servicios.Comunicacion.Impl
{
    /// <summary>
    /// Inicio de sesion contrato
    /// </summary>
    public interface ILoginHttpImpl
    {
        ResponseLogin getResponseLogin();
        String getToken();
        DateTime getFechaExpiracion();
    }
}
