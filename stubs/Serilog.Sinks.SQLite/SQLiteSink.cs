// Stand-in for the Serilog.Sinks.SQLite package, which is not served: writes each event as a row
// of table Logs (id, Timestamp, Level, Exception, RenderedMessage, Properties) of the given file,
// creating the file and the table when the sink starts.
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using System.Data.SQLite;
using System.Linq;

namespace Serilog
{
    public static class SQLiteLoggerConfigurationExtensions
    {
        /// <summary>
        /// Only the path and the minimum level are taken here, so events always go to a table named
        /// Logs; the package's extension also accepts a table name, which defaults to Logs.
        /// </summary>
        public static LoggerConfiguration SQLite(this LoggerSinkConfiguration loggerConfiguration, string sqliteDbPath, LogEventLevel restrictedToMinimumLevel = LevelAlias.Minimum)
        {
            return loggerConfiguration.Sink(new Sinks.SQLite.SQLiteSink(sqliteDbPath), restrictedToMinimumLevel);
        }
    }
}

namespace Serilog.Sinks.SQLite
{
    public class SQLiteSink : ILogEventSink
    {
        private readonly string _cadenaConexion;

        public SQLiteSink(string sqliteDbPath)
        {
            _cadenaConexion = "Data Source=" + sqliteDbPath + ";Version=3;";
            ejecutar("CREATE TABLE IF NOT EXISTS Logs (id INTEGER PRIMARY KEY AUTOINCREMENT, Timestamp TEXT, Level VARCHAR(10), Exception TEXT, RenderedMessage TEXT, Properties TEXT)");
        }

        public void Emit(LogEvent logEvent)
        {
            ejecutar("INSERT INTO Logs (Timestamp, Level, Exception, RenderedMessage, Properties) VALUES (@t, @l, @e, @m, @p)",
                logEvent.Timestamp.ToString("yyyy-MM-ddTHH:mm:ss.fff"),
                logEvent.Level.ToString(),
                logEvent.Exception?.ToString() ?? "",
                logEvent.RenderMessage(),
                "{" + string.Join(", ", logEvent.Properties.Select(p => "\"" + p.Key + "\": " + p.Value)) + "}");
        }

        private void ejecutar(string sql, params string[] valores)
        {
            lock (this)
            {
                using (var conexion = new SQLiteConnection(_cadenaConexion))
                using (var comando = new SQLiteCommand(sql, conexion))
                {
                    string[] nombres = { "@t", "@l", "@e", "@m", "@p" };
                    for (int i = 0; i < valores.Length; i++)
                    {
                        comando.Parameters.AddWithValue(nombres[i], valores[i]);
                    }
                    conexion.Open();
                    comando.ExecuteNonQuery();
                }
            }
        }
    }
}
