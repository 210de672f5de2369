using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Base;
using PelviTec.Common.Entidades;

using System;
using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Credencial
{
    /// <summary>
    /// Contrato de operaciones de apikey
    /// </summary>
    public interface IApikeyRepositorio: IRepositorioBaseAsync<Entidades.Apikey>
    {
        /// <summary>
        /// Actualizar apikey
        /// </summary>
        /// <param name="Email"></param>
        /// <param name="Apikey"></param>
        /// <returns></returns>
        Task<Boolean> updateApiKeyAsync(string Email, string Apikey);

     

    }
}
