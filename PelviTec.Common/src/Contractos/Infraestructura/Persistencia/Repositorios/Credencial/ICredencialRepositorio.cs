using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Base;
using PelviTec.Common.Entidades;

using System;
using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Credencial
{
    /// <summary>
    /// Contrato de operaciones de credencial
    /// </summary>
    public interface ICredencialRepositorio : IRepositorioBaseAsync<Entidades.Credencial>
    {
        /// <summary>
        /// Actualizar credenciales
        /// </summary>
        /// <param name="Email"></param>
        /// <param name="Token"></param>
        /// <returns></returns>
        Task<Boolean> updateTokenAsync(string Email, string Token);

     

    }
}
