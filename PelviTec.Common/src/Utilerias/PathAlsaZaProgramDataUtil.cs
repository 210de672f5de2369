/*
 * Returns the folder for a TipoCarpeta under AlsaZaV3 in the base folder chosen by
 * PathEspecialFolderUtil, creating AlsaZaV3 and the subfolder through SeguridadCarpetaUtil.Crear
 * when they are missing. Any exception is swallowed: if it happens before the subfolder path is
 * built, the result is an empty string; otherwise the path is returned even if creating it failed.
 */
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Seguridad;
using System;
using System.IO;

namespace PelviTec.Common.Utilerias
{
    public class PathAlsaZaProgramDataUtil
    {
        private static String NOMBRE_CARPETA_PRINCIPAL = "AlsaZaV3";
        public static string PathAlsaZa(TipoCarpeta tipoCarpeta, Configuracion configuracion = null)
        {
            String data = string.Empty;
            try
            {
                String dirPath = Path.Combine(PathEspecialFolderUtil.GetSpecialFolder(configuracion), NOMBRE_CARPETA_PRINCIPAL);
                if (!Directory.Exists(dirPath))
                {
                    SeguridadCarpetaUtil.Crear(dirPath, true);
                }
                data = Path.Combine(dirPath, ParseTipoCarpeta.parse(tipoCarpeta));

                if (!Directory.Exists(data))
                {
                    SeguridadCarpetaUtil.Crear(data, true);
                }
            }
            catch (Exception)
            {
                //Se agrego que no existz un problema de permisos de carpetas, para que ejecute la aplicación normalmente
            }
            return data;
        }
    }
}
