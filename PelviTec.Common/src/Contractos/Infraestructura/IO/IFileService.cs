/*
 * Declares file operations by path: a synchronous existence check, and asynchronous copy and
 * delete.
 */
using System.Threading.Tasks;

namespace PelviTec.Common.Contractos.Infraestructura.IO
{
    /// <summary>
    /// Operaciones de archivos
    /// </summary>
    public interface IFileService
    {
        bool Exists(string file);
        Task CopyFileAsync(string source, string destination);
        Task DeleteFileAsync(string file);
    }
}
