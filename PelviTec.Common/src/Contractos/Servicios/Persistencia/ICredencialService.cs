using PelviTec.Common.Contractos.Servicios.Persistencia.Base;

using PelviTec.Common.Model;

using System;
using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Servicios.Persistencia
{
    /// <summary>
    /// Capa de servicios persistencia de credenciales
    /// </summary>
    public interface ICredencialService : IServicioBaseAsync<CredencialModel>
    {
        /// <summary>
        /// Returns one stored credential. Despite its name, updateApiKeyAsync below updates a token
        /// for the given email.
        /// </summary>
        Task<CredencialModel> getFirstAsync();
        /// <summary>
        /// Here the second argument is a token, not an API key.
        /// </summary>
        Task<Boolean> updateApiKeyAsync(string Email, string Token);
    }
}
