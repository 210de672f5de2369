/*
 * Persistence service for ApikeyModel records. On top of the base async operations, it returns the
 * first stored record and updates the key stored for an email.
 */
using PelviTec.Common.Contractos.Servicios.Persistencia.Base;

using PelviTec.Common.Model;

using System;
using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Servicios.Persistencia
{
    /// <summary>
    /// Capa de servicios persistencia de apikey
    /// </summary>
    public interface IApikeyService: IServicioBaseAsync<ApikeyModel>
    {
        Task<ApikeyModel> getFirstAsync();
        Task<Boolean> updateApiKeyAsync(string Email, string Apikey);
    }
}
