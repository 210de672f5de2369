using PelviTec.Common.Contractos.Core.Servicios.Configuraciones;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Core.Servicios.Configuraciones;
using System;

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
            try
            {
                IConfiguracionService configService = new ConfiguracionService(null);
                var result = configService.agregar(null, null, null, ".yaml");
                Configuracion = configService.getConfiguracion(result);
            }
            catch (Exception e)
            {
                throw new Exception("Error extraer la configuración | Mensaje: " + e.Message);
            }
        }
    }
}
