/*
 * Runs the shared comprobante checks against a MySQL or MariaDB server. Connection values come
 * from environment variables or their defaults, and the base is migrated and then emptied before
 * the shared checks run, because those checks expect exact counts.
 */
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Seguridad;
using PelviTec.Core.Servicios.Persistencia.Comprobantes;
using System;
using System.Threading.Tasks;
using Xunit;

namespace PelviTec.Tests
{
    /// <summary>
    /// MySQL o MariaDB: servidor, base, usuario y contraseña de PELVITEC_MYSQL_HOST, _DB, _USER y
    /// _PASSWORD (.ci/run los crea con sus valores por defecto)
    /// </summary>
    public class MySqlTests
    {
        private static string variable(string nombre, string porDefecto)
        {
            // Only an unset variable falls back to the default. A variable set to an empty string
            // is used as it is.
            return Environment.GetEnvironmentVariable("PELVITEC_MYSQL_" + nombre) ?? porDefecto;
        }

        [Fact]
        public async Task LosComprobantesSeGuardanYEncuentranEnMySql()
        {
            var configuracion = Entorno.Configuracion(Entorno.CarpetaTemporal());
            configuracion.BD = new BD
            {
                TipoDB = "Mysql",
                Host = variable("HOST", "localhost"),
                Puerto = "3306",
                BaseDatos = variable("DB", "alsaza_pruebas"),
                Usuario = variable("USER", "alsaza"),
                Password = EncryptAES.EncryptKey(variable("PASSWORD", "alsaza"))
            };
            Entorno.Migrar(configuracion);
            // The base persists between runs, so earlier comprobantes are deleted before counting.
            await new ComprobanteService(configuracion).deleteAllAsync();

            await PersistenciaTests.GuardarYBuscarComprobantes(configuracion);
        }
    }
}
