/*
 * Picks the base folder: the process's current working directory when
 * configuracion.RutaArchivos.IsCambiarRutaBaseDatos is set, and otherwise the user's local
 * application data folder, which is also used when configuracion is null. With slash true, the
 * default, a backslash is appended.
 */
using PelviTec.Common.Model.Configuraciones;
using System;
using System.IO;

namespace PelviTec.Common.Utilerias
{
    public class PathEspecialFolderUtil
    {
        public static string GetSpecialFolder(Configuracion configuracion,bool slash=true)
        {
            string path = "";

            if (configuracion != null)
            {
                if (configuracion.RutaArchivos.IsCambiarRutaBaseDatos)
                {
                    path = Directory.GetCurrentDirectory();
                }
                else
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                }
            }
            else
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            }

            if (slash)
            {
                path += @"\";
            }

            return path;
        }
    }
}
