/*
 * Loads the YAML configuration once into a static property that the forms read after startup.
 */
using PelviTec.Common.Contractos.Core.Servicios.Configuraciones;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Core.Servicios.Configuraciones;

namespace PelviTec.Forms.CSV_V3.Inicial
{
    public class Setup
    {
        /// <summary>
        /// Configuracion que leen los formularios; se carga antes de crearlos
        /// </summary>
        public static Configuracion Configuracion { get; set; }

        public static void iniciarConfiguration()
        {
            IConfiguracionService configService = new ConfiguracionService(null);
            // The agregar result, built from three nulls and the extension, is what
            // getConfiguracion reads; failures propagate unwrapped, unlike the console setup.
            Configuracion = configService.getConfiguracion(configService.agregar(null, null, null, ".yaml"));
        }
    }
}
