using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Base;

namespace PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Empresa
{
    /// <summary>
    /// Contrato de operaciones de empresa, por RFC
    /// </summary>
    public interface IEmpresaRepositorio : IRepositorioBaseAsync<Entidades.Empresa>
    {
    }
}
