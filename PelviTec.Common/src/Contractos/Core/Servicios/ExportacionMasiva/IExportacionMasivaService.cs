using PelviTec.Common.Model.Parametros;

using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Core.Servicios.ExportacionMasiva
{
    /// <summary>
    /// Interface que contiene los metodos para la exportacion masiva de comprobantes
    /// </summary>
    public interface IExportacionMasivaService
    {
        /// <summary>
        /// Metodo para exportar masivamente varios archivos acuse, xml, pdf
        /// </summary>
        /// <param name="path"></param>
        /// <param name="parametrosExportacionMasiva"></param>
        /// <returns></returns>
        Task exportarAsync(string path, ParametrosExportacionMasiva parametrosExportacionMasiva);
    }
}
