/*
 * Declares two folder operations: testing whether a directory path exists and creating a
 * directory.
 */
namespace PelviTec.Common.Contractos.Infraestructura.IO
{
    /// <summary>
    /// Operaciones de carpetas
    /// </summary>
    public interface IDirectoryService
    {
        bool Exists(string directory);
        void CreateDirectoryConPermisos(string directory);
    }
}
