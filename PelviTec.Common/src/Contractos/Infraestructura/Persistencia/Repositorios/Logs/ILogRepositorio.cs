using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Logs
{
    /// <summary>
    /// Contrato de lectura de la tabla Logs
    /// </summary>
    public interface ILogRepositorio
    {
        Task<bool> deleteAllAsync();
        Entidades.Logs get(string id);
        Task<IEnumerable<Entidades.Logs>> getAllAsync();
    }
}
