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
        /// Returns one stored credential.
        /// </summary>
        Task<CredencialModel> getFirstAsync();
        Task<Boolean> updateTokenAsync(string Email, string Token);
    }
}
