using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Core.Servicios.Consultas
{
    /// <summary>
    /// Sincroniza los comprobantes de la API con la base de datos y las carpetas
    /// </summary>
    public interface IConsultaManager
    {
        Task consultarAsync();
    }
}
