using PelviTec.Common.Contractos.Servicios.Persistencia.Base;

using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model;

using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Servicios.Persistencia
{

    /// <summary>
    /// Contrato de las logica de negocios de consultas sat online
    /// </summary>
    public interface IConsultaService : IServicioBaseAsync<ConsultaModel>
    {
        /// <summary>
        /// Actualizar el estatus de una consulta
        /// </summary>
        /// <param name="idConsulta"></param>
        /// <param name="tipoEstatusConsulta"></param>
        /// <returns></returns>
        Task updateTipoEstatusConsultaAsync(string idConsulta, TipoEstatusConsulta tipoEstatusConsulta);
        /// <summary>
        /// Returns one query model from the store. The contract does not say how the first one is
        /// chosen.
        /// </summary>
        Task<ConsultaModel> getFirstAsync();
    }
}
