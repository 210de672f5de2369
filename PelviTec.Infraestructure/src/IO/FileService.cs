/*
 * Wraps System.IO.File behind IFileService. The copy, delete and move methods first check Exists
 * and do nothing when the path is absent. They also catch every exception and log it through
 * Serilog instead of rethrowing, so the call returns normally either way. The remaining members,
 * including the three-argument CopyFile, forward directly and let exceptions propagate. The Async
 * variants run the blocking call through Task.Run.
 */
using PelviTec.Common.Contractos.Infraestructura.IO;
using Serilog;
using System;
using System.IO;
using System.Security.AccessControl;
using System.Threading.Tasks;

namespace PelviTec.Infraestructure.IO
{
    public class FileService : IFileService
    {
        public DateTime GetCreationTime(string path)
        {
            return File.GetCreationTime(path);
        }

        public DateTime GetCreationTimeUtc(string path)
        {
            return File.GetCreationTimeUtc(path);
        }

        public DateTime GetLastAccessTime(string path)
        {
            return File.GetLastAccessTime(path);
        }

        public DateTime GetLastAccessTimeUtc(string path)
        {
            return File.GetLastAccessTimeUtc(path);
        }

        public DateTime GetLastWriteTime(string path)
        {
            return File.GetLastWriteTime(path);
        }

        public DateTime GetLastWriteTimeUtc(string path)
        {
            return File.GetLastWriteTimeUtc(path);
        }

        /// <summary>
        /// The AppendAll methods create the file when it is missing and add to its end otherwise.
        /// The WriteAll methods below replace any existing content.
        /// </summary>
        public void AppendAllLines(string file, string[] content)
        {
            File.AppendAllLines(file, content);
        }

        public void AppendAllText(string file, string content)
        {
            File.AppendAllText(file, content);
        }

        /// <summary>
        /// Without overwrite, File.Copy throws IOException when the destination exists. That error
        /// is logged, and the method still returns normally.
        /// </summary>
        public void CopyFile(string source, string destination)
        {
            try
            {
                if (Exists(source))
                {
                    File.Copy(source, destination);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Archivo no puede copiar al path: " + source + " | " + ex.Message);
            }
        }

        /// <summary>
        /// The await sits inside the try, so exceptions thrown on the pool thread are logged here
        /// too.
        /// </summary>
        public async Task CopyFileAsync(string source, string destination)
        {
            try
            {
                if (Exists(source))
                {
                    await Task.Run(() => File.Copy(source, destination));
                }
            }
            catch (Exception ex)
            {
                Log.Error("Archivo no puede copiar al path: " + source + " | " + ex.Message);
            }
        }

        /// <summary>
        /// Has no existence check or catch. A missing source throws FileNotFoundException, and an
        /// existing destination with overwrite false throws IOException.
        /// </summary>
        public void CopyFile(string source, string destination, bool overwrite)
        {
            File.Copy(source, destination, overwrite);
        }

        /// <summary>
        /// File.Exists returns false for null, empty or invalid paths, so those inputs are skipped
        /// without any log entry.
        /// </summary>
        public void DeleteFile(string file)
        {
            try
            {
                if (Exists(file))
                {
                    File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Archivo no puede eliminar del path: " + file + " | " + ex.Message);
            }
        }

        public async Task DeleteFileAsync(string file)
        {
            try
            {
                if (Exists(file))
                {
                    await Task.Run(() => File.Delete(file));
                }
            }
            catch (Exception ex)
            {
                Log.Error("Archivo no puede eliminar del path: " + file + " | " + ex.Message);
            }
        }

        /// <summary>
        /// Also returns false for directories and for paths the process lacks permission to read,
        /// rather than throwing.
        /// </summary>
        public bool Exists(string file)
        {
            return File.Exists(file);
        }

        /// <summary>
        /// An existing destination makes File.Move throw. The error is logged with the source path,
        /// and the file stays where it was.
        /// </summary>
        public void MoveFile(string source, string destination)
        {
            try
            {
                if (Exists(source))
                {
                    File.Move(source, destination);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Archivo no puede mover al path: " + source + " | " + ex.Message);
            }
        }

        public byte[] ReadAllBytes(string file)
        {
            return File.ReadAllBytes(file);
        }

        public string[] ReadAllLines(string file)
        {
            return File.ReadAllLines(file);
        }

        public string ReadAllText(string file)
        {
            return File.ReadAllText(file);
        }

        public void WriteAllBytes(string file, byte[] content)
        {
            File.WriteAllBytes(file, content);
        }

        public void WriteAllLines(string file, string[] content)
        {
            File.WriteAllLines(file, content);
        }

        public void WriteAllText(string file, string content)
        {
            File.WriteAllText(file, content);
        }

        /// <summary>
        /// Truncates an existing file. The caller owns the returned open stream and must dispose
        /// it.
        /// </summary>
        public FileStream Create(string path)
        {
            return File.Create(path);
        }

        public FileStream Create(string path, int bufferSize)
        {
            return File.Create(path, bufferSize);
        }

        public FileStream Create(string path, int bufferSize, FileOptions options)
        {
            return File.Create(path, bufferSize, options);
        }

        /// <summary>
        /// The given FileSecurity becomes the new file's access control at creation.
        /// </summary>
        public FileStream Create(string path, int bufferSize, FileOptions options, FileSecurity fileSecurity)
        {
            return File.Create(path, bufferSize, options, fileSecurity);
        }
    }
}
