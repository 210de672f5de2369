/*
 * Starts the console application in a fixed order: it reads the YAML configuration into the shared
 * static Configuracion, builds the Serilog logger from the paths in it, and then runs the database
 * migration. iniciarLog and iniciarMigracion both read Configuracion, so iniciarConfiguration must
 * run first. The logger must exist before the migration, because migration failures are written to
 * Log before being rethrown.
 */
using PelviTec.Common.BaseDatos;
using PelviTec.Common.Contractos.Core.Servicios.Configuraciones;
using PelviTec.Common.Contractos.Core.Servicios.Consultas;
using PelviTec.Common.Contractos.Migraciones;
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros.ConexionBaseDatos;
using PelviTec.Core.Servicios.Configuraciones;
using PelviTec.Infraestructure.Migraciones;
using Serilog;
using Serilog.Events;
using System;
using System.Data;
using System.IO;

namespace PelviTec.Consola.Inicial
{
    public class Setup
    {
        public static Configuracion Configuracion { get; set; }

        public static void iniciarTodo()
        {
            // Runs first: the two calls after it read the Configuracion property that this call
            // fills.
            iniciarConfiguration();
            iniciarLog();
            iniciarMigracion();
            // Written only after iniciarLog has replaced Log.Logger, so it reaches the console,
            // file and SQLite sinks.
            Log.Debug("Iniciando la aplicacion");
        }

        private static void iniciarConfiguration()
        {
            try
            {
                IConfiguracionService configService = new ConfiguracionService(null);
                // The value returned by agregar is passed straight to getConfiguracion, which
                // produces the configuration object.
                var result = configService.agregar(null, null, null, ".yaml");
                Configuracion = configService.getConfiguracion(result);
            }
            catch (Exception e)
            {
                // Only the original exception's message is carried into the new exception.
                throw new Exception("Error extraer la configuración | Mensaje: " + e.Message);
            }
        }
        public static void iniciarMigracion()
        {
            try
            {
                // With no configuration loaded, the migration step is skipped and no exception is
                // raised.
                if (null != Configuracion)
                {
                    //ConfiguraciónSqlite
                    var configuracionDB = new ParametrosDBConexion
                    {
                        DataSource = Configuracion.BD.Host,
                        Puerto = Configuracion.BD.Puerto,
                        BaseDatos = Configuracion.BD.BaseDatos,
                        Usuario = Configuracion.BD.Usuario,
                        Password = Configuracion.BD.Password,
                        PathSqlite = Configuracion.RutaArchivos.RutaBD,
                        TipoDB = TipoDBParse.TipoDBParseStringToObject(Configuracion.BD.TipoDB)
                    };
                    // The connection is opened here only to read its ConnectionString, which is
                    // stored in the parameters before they are passed to the migration.
                    IDbConnection connection = DBConexion.getIDbConnection(configuracionDB.TipoDB, configuracionDB);
                    configuracionDB.ConexionStrings = connection.ConnectionString;
                    //Migración Sqlite | Oracle | SQLServer | MySQL
                    IDBMigracionImpl migradb = new DBMigracionImpl();
                    migradb.migration(configuracionDB);
                    migradb.isCorrect();
                }
            }
            catch (Exception e)
            {
                Log.Error(e.Message);
                // The error is logged before the rethrow, so it is recorded even if the caller
                // handles the exception.
                throw new Exception(e.Message);
            }
        }
        public static void iniciarLog()
        {
            var ruta = Configuracion.RutaArchivos.RutaBD;
            var rutaLog = Configuracion.RutaArchivos.RutaLogs;
            // Both log files live under configured folders: the text log under RutaLogs and the
            // SQLite log database under RutaBD.
            var pathFull = Path.Combine(rutaLog, "alsaza.txt");
            var pathFullDB = Path.Combine(ruta, "AlsaZa.db");
            // Debug is the global floor, so the console and rolling-file sinks receive Debug and
            // above.
            Log.Logger = new LoggerConfiguration()
              .MinimumLevel.Debug()
              .WriteTo
              .ColoredConsole(LogEventLevel.Debug, "{Timestamp:yyyy-MM-dd HH:mm:ss} {Level:u3} {Message}{NewLine}{Exception}")
              .WriteTo.Async(a =>
              {
                  a.RollingFile(pathFull, LogEventLevel.Debug, "{Timestamp:yyyy-MM-dd HH:mm:ss} {RequestId} [{Level}] {Message:lj}{NewLine}{Exception}");
                  // The SQLite sink keeps only Information and above, while the other sinks also
                  // get Debug events.
                  a.SQLite(pathFullDB, restrictedToMinimumLevel: LogEventLevel.Information);
              })
              .CreateLogger();
        }
    }
}
