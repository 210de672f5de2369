using PelviTec.Common.Contractos.Servicios.Persistencia.Base;
using PelviTec.Common.Model;
using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Servicios.Persistencia
{
    /// <summary>
    /// Capa de servicios persistencia de empresas
    /// </summary>
    public interface IEmpresaService : IServicioBaseAsync<EmpresaModel>
    {
        Task<EmpresaModel> getFirstAsync();
    }
}
