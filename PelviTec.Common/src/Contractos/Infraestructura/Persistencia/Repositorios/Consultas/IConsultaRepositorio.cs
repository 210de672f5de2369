using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Base;
using PelviTec.Common.Entidades;
using PelviTec.Common.Enumeradores;
using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Consultas
{
    /// <summary>
    /// Contrato del repositorio de consultas sat online
    /// </summary>
    public interface IConsultaRepositorio: IRepositorioBaseAsync<Consulta>
    {
        /// <summary>
        /// Actualizar el estatus de una consulta
        /// </summary>
        /// <param name="IdConsulta"></param>
        /// <param name="tipoEstatusConsulta"></param>
        /// <returns></returns>
        Task updateTipoEstatusConsultaAsync(string IdConsulta, TipoEstatusConsulta tipoEstatusConsulta);
        /// <summary>
        /// Returns one query from the store. The contract does not say which record comes first.
        /// </summary>
        Task<Consulta> getFirstAsync();
    }
}
