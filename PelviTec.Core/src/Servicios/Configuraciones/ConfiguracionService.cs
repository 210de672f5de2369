/*
 * Reads and writes the system configuration as YAML on disk, through an injected serializer or a
 * default YamlDotNet one. agregar and agregarCambiarRuta resolve the target file, write defaults
 * only when it is missing, and remember both that path and the given configuration. guardar and
 * guardarCambiarRuta later rewrite the remembered file with the remembered configuration unless
 * they receive a path, name or configuration. The CambiarRuta variants pass the configuration to
 * PathAlsaZa when resolving the CONFIGURACION folder, while the plain ones pass null, so an
 * argument-less guardar expects an earlier agregar on the same instance.
 */
using PelviTec.Common.Contractos.Core.Servicios.Configuraciones;
using PelviTec.Common.Contractos.Core.Servicios.YAML;
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Utilerias;
using PelviTec.Infraestructure.IO.YAML.YamlDotNet;
using System;
using System.IO;

namespace PelviTec.Core.Servicios.Configuraciones
{
    /// <summary>
    /// Lee y escribe la configuracion en el archivo YAML; agregar guarda el archivo y la
    /// configuracion que despues usa guardar
    /// </summary>
    public class ConfiguracionService : IConfiguracionService
    {
        /// <summary>
        /// File name without its extension; with the default formato it gives configuracion.yaml.
        /// </summary>
        private static string NOMBRE_YML = "configuracion";
        private readonly IYamlDotNetConfiguracionYAML _configuracionYAML;
        /// <summary>
        /// Null until agregar runs, or when agregar received no configuration; guardar then hands
        /// null to the serializer.
        /// </summary>
        private Configuracion _configuracion;
        /// <summary>
        /// Path resolved by the last agregar; guardar reuses it when given neither path nor name,
        /// and it is null before any agregar.
        /// </summary>
        private string _pathArchivo;

        public ConfiguracionService(IYamlDotNetConfiguracionYAML configuracionYAML = null)
        {
            _configuracionYAML = configuracionYAML ?? new YamlDotNetConfiguracionYAML();
        }

        /// <summary>
        /// Resolves the folder with no configuration, so PathAlsaZa receives null for the
        /// CONFIGURACION folder.
        /// </summary>
        public string agregar(Configuracion configuracion = null, string path = null, string nombreYML = null, string formato = ".yaml")
        {
            return agregarEnCarpeta(carpeta(path, null), configuracion, nombreYML, formato);
        }

        /// <summary>
        /// Same as agregar, except that the configuration is passed to PathAlsaZa when no path is
        /// given.
        /// </summary>
        public string agregarCambiarRuta(Configuracion configuracion = null, string path = null, string nombreYML = null, string formato = ".yaml")
        {
            return agregarEnCarpeta(carpeta(path, configuracion), configuracion, nombreYML, formato);
        }

        /// <summary>
        /// Escribe la configuracion por defecto
        /// </summary>
        public void construir(string path = null, string nombreYML = null, string formato = ".yaml")
        {
            // Always overwrites, unlike agregar, which writes defaults only when the file is
            // missing.
            escribir(nombreArchivo(carpeta(path, null), nombreYML, formato), configuracionDefault());
        }

        public Configuracion getConfiguracion(string yaml)
        {
            // The argument is a file path, not YAML text; the whole file is read and then
            // deserialized.
            return _configuracionYAML.deserializar(File.ReadAllText(yaml));
        }

        public void guardar(string path = null, string nombreYML = null, Configuracion configuracion = null)
        {
            // With no configuration, writes the one remembered by agregar; with no path and no
            // name, writes to the file agregar resolved.
            escribir(archivoGuardar(path, nombreYML, null), configuracion ?? _configuracion);
        }

        public void guardarCambiarRuta(Configuracion configuracion = null, string path = null, string nombreYML = null)
        {
            // The fallback runs before archivoGuardar, so the configuration used to resolve the
            // folder is the same one that gets written.
            configuracion = configuracion ?? _configuracion;
            escribir(archivoGuardar(path, nombreYML, configuracion), configuracion);
        }

        private string agregarEnCarpeta(string carpetaYML, Configuracion configuracion, string nombreYML, string formato)
        {
            _configuracion = configuracion;
            _pathArchivo = nombreArchivo(carpetaYML, nombreYML, formato);
            // An existing file is left untouched, so on this call the configuration argument is
            // only remembered, not written.
            if (!File.Exists(_pathArchivo))
            {
                escribir(_pathArchivo, configuracionDefault());
            }
            return _pathArchivo;
        }

        /// <summary>
        /// Sin path ni nombre es el archivo que guardo agregar
        /// </summary>
        private string archivoGuardar(string path, string nombreYML, Configuracion configuracionRuta)
        {
            // Passing only a path or only a name builds a new file name and fills the missing part
            // with defaults; for example, path C:\cfg with no name gives
            // C:\cfg\configuracion.yaml, and the extension here is always .yaml.
            return path == null && nombreYML == null ? _pathArchivo : nombreArchivo(carpeta(path, configuracionRuta), nombreYML, ".yaml");
        }

        /// <summary>
        /// El path dado, o la carpeta CONFIGURACION que PathAlsaZa da para la configuracion
        /// </summary>
        private static string carpeta(string path, Configuracion configuracion)
        {
            return path ?? PathAlsaZaProgramDataUtil.PathAlsaZa(TipoCarpeta.CONFIGURACION, configuracion);
        }

        private static string nombreArchivo(string carpeta, string nombreYML, string formato)
        {
            // formato is appended as is and must include its dot; for example, name app with .yml
            // gives app.yml, and a null formato falls back to .yaml.
            return Path.Combine(carpeta, (nombreYML ?? NOMBRE_YML) + (formato ?? ".yaml"));
        }

        private void escribir(string archivo, Configuracion configuracion)
        {
            // Replaces the whole file; File.WriteAllText does not create missing folders, so the
            // folder must already exist.
            File.WriteAllText(archivo, _configuracionYAML.serializar(configuracion));
        }

        /// <summary>
        /// SQLite en las carpetas del programa, sincronizacion del año en curso con XML y PDF cada
        /// 30 minutos, sin API ni proxy
        /// </summary>
        private static Configuracion configuracionDefault()
        {
            // Both dates use the year of the local clock at call time, covering that year from its
            // first second to its last.
            int ano = DateTime.Now.Year;
            return new Configuracion
            {
                BD = new BD { TipoDB = nameof(TipoDB.Sqlite) },
                RutaArchivos = new RutaArchivos
                {
                    RutaBD = PathAlsaZaProgramDataUtil.PathAlsaZa(TipoCarpeta.BD),
                    RutaLogs = PathAlsaZaProgramDataUtil.PathAlsaZa(TipoCarpeta.LOG),
                    RutaDatos = PathAlsaZaProgramDataUtil.PathAlsaZa(TipoCarpeta.DESCARGAS)
                },
                Tarea = new Tarea
                {
                    FechaInicio = new DateTime(ano, 1, 1),
                    FechaFinal = new DateTime(ano, 12, 31, 23, 59, 59),
                    IsPDFXML = true,
                    RepetirSincronizacion = "30"
                },
                API = new API { IsActivado = false },
                Proxy = new Proxy { IsProxy = "false" },
                Exportacion = new Exportacion { PathBase = PathAlsaZaProgramDataUtil.PathAlsaZa(TipoCarpeta.EXPORTACION) }
            };
        }
    }
}
