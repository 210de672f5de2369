/*
 * Defines how the application's Configuracion is read from and written to YAML. Most methods take
 * an optional folder, file name and configuration, and some also take an extension that defaults
 * to ".yaml".
 */
using PelviTec.Common.Model.Configuraciones;


namespace PelviTec.Common.Contractos.Core.Servicios.Configuraciones
{
    /// <summary>
    /// Definir los metodos para leer/escribir la configuracion en el archivo YML
    /// </summary>
    public interface IConfiguracionService
    {
        void construir(string path = null, string nombreYML = null, string formato = ".yaml");
        string agregar(Configuracion configuracion = null, string path = null, string nombreYML = null, string formato = ".yaml");
        string agregarCambiarRuta(Configuracion configuracion = null, string path = null, string nombreYML = null, string formato = ".yaml");
        Configuracion getConfiguracion(string yaml);
        void guardar(string path = null, string nombreYML = null, Configuracion configuracion = null);

        /// <summary>
        /// The configuration comes first here, but it comes last in guardar, so positional
        /// arguments must follow each method's own order.
        /// </summary>
        void guardarCambiarRuta(Configuracion configuracion = null, string path = null, string nombreYML = null);

    }

}
