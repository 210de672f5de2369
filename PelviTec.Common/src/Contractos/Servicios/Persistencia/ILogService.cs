/*
 * Declares paged, filtered and ordered reads of log entries, and a count of the same entries.
 */
using PelviTec.Common.Model;
using PelviTec.Common.Model.Parametros;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Servicios.Persistencia
{
    /// <summary>
    /// Consulta de la bitacora
    /// </summary>
    public interface ILogService
    {
        /// <summary>
        /// Uses the same ParametrosBusquedaLog filter as countAsync, so a count can be paired with
        /// pages bounded by desde and hasta.
        /// </summary>
        Task<IEnumerable<LogModel>> getAllAsync(ParametrosBusquedaLog parametrosBusquedaLog, int desde = 0, int hasta = 0, string orderBy = null);
        Task<int> countAsync(ParametrosBusquedaLog parametrosBusquedaLog = null, string orderBy = null);
    }
}
