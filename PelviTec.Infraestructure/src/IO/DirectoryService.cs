/*
 * Wraps the static System.IO.Directory methods behind IDirectoryService. Most members forward
 * their arguments unchanged, so framework exceptions reach the caller. The Async variants run the
 * same blocking call on the thread pool through Task.Run. CreateDirectoryConPermisos also grants
 * the world SID full control over future contents on Windows.
 */
using PelviTec.Common.Contractos.Infraestructura.IO;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading.Tasks;

namespace PelviTec.Infraestructure.IO
{
    public class DirectoryService : IDirectoryService
    {
        public void CreateDirectory(string directory)
        {
            Directory.CreateDirectory(directory);
        }

        /// <summary>
        /// Directory.CreateDirectory also succeeds when the folder already exists, so repeated
        /// calls just add the access rule again on Windows.
        /// </summary>
        public void CreateDirectoryConPermisos(string directory)
        {
            var everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            DirectoryInfo info = Directory.CreateDirectory(directory);
            // Sin reglas de acceso en la plataforma (Mono fuera de Windows) basta con crear la carpeta
            if (System.Environment.OSVersion.Platform != System.PlatformID.Win32NT) return;
            var security = info.GetAccessControl();

            // InheritOnly with container and object inheritance makes the rule apply to the
            // subfolders and files created inside, not to this directory's own entry.
            var rule = new FileSystemAccessRule(everyone, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
            bool result;
            // Add merges the rule into the existing access list rather than replacing that list.
            security.ModifyAccessRule(AccessControlModification.Add, rule, out result);
            // Until the modified security is written back here, the rule exists only in the
            // in-memory object.
            info.SetAccessControl(security);
        }

        /// <summary>
        /// Non-recursive, so it throws IOException if the folder still holds files or subfolders.
        /// Delete(string) behaves the same way.
        /// </summary>
        public void DeleteDirectory(string directory)
        {
            Directory.Delete(directory);
        }

        public bool Exists(string directory)
        {
            return Directory.Exists(directory);
        }

        public string GetCurrentDirectory()
        {
            return Directory.GetCurrentDirectory();
        }

        public string[] GetDirectories(string directory)
        {
            return Directory.GetDirectories(directory);
        }

        public string[] GetDirectories(string directory, string searchPattern)
        {
            return Directory.GetDirectories(directory, searchPattern);
        }

        public string[] GetDirectories(string directory, string searchPattern, SearchOption options)
        {
            return Directory.GetDirectories(directory, searchPattern, options);
        }

        public async Task<string[]> GetDirectoriesAsync(string directory, string searchPattern, SearchOption options)
        {
            // Exceptions thrown during the enumeration surface when the returned task is awaited.
            return await Task.Run(() => Directory.GetDirectories(directory, searchPattern, options));
        }

        public string[] GetFiles(string directory)
        {
            return Directory.GetFiles(directory);
        }

        public string[] GetFiles(string directory, string searchPattern)
        {
            return Directory.GetFiles(directory, searchPattern);
        }

        public string[] GetFiles(string directory, string searchPattern, SearchOption options)
        {
            return Directory.GetFiles(directory, searchPattern, options);
        }

        public async Task<string[]> GetFilesAsync(string directory, string searchPattern, SearchOption options)
        {
            return await Task.Run(() => Directory.GetFiles(directory, searchPattern, options));
        }

        public DirectoryInfo GetParent(string directory)
        {
            // Returns null when the path is a root, such as a drive root.
            return Directory.GetParent(directory);
        }

        public void Move(string directory, string destination)
        {
            // Throws IOException if the destination already exists.
            Directory.Move(directory, destination);
        }

        public void Delete(string directory)
        {
            Directory.Delete(directory);
        }

        public void Delete(string directory, bool recursive)
        {
            Directory.Delete(directory, recursive);
        }

        public async Task DeleteAsync(string directory, bool recursive)
        {
            await Task.Run(() => Directory.Delete(directory, recursive));
        }
    }
}
