using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros.ConexionBaseDatos;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelviTec.Tests
{
    /// <summary>
    /// Carpetas temporales, configuraciones y bases migradas como las prepara Setup de la consola
    /// </summary>
    public static class Entorno
    {
        public static string CarpetaTemporal()
        {
            string carpeta = Path.Combine(Path.GetTempPath(), "pelvitec-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            return carpeta;
        }

        /// <summary>
        /// Las carpetas del programa (LocalApplicationData en Mono) quedan en una carpeta nueva
        /// </summary>
        public static string NuevasCarpetasPrograma()
        {
            string carpeta = CarpetaTemporal();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", carpeta);
            return carpeta;
        }

        public static Configuracion Configuracion(string carpeta)
        {
            return new Configuracion
            {
                BD = new BD { TipoDB = "Sqlite" },
                RutaArchivos = new RutaArchivos { RutaBD = carpeta, RutaLogs = carpeta, RutaDatos = Path.Combine(carpeta, "DESCARGAS") },
                Tarea = new Tarea { FechaInicio = new DateTime(2026, 1, 1), FechaFinal = new DateTime(2026, 12, 31), IsPDFXML = true, RepetirSincronizacion = "30" },
                API = new API(),
                Proxy = new Proxy { IsProxy = "false" },
                Exportacion = new Exportacion()
            };
        }

        /// <summary>
        /// SQLite nueva y migrada; el archivo vacio hace lo que en la consola hace la bitacora
        /// </summary>
        public static Configuracion ConfiguracionSqlite()
        {
            string carpeta = CarpetaTemporal();
            File.Create(Path.Combine(carpeta, ParametrosDBConexion.NOMBRE_DB_SQLITE)).Dispose();
            var configuracion = Configuracion(carpeta);
            Migrar(configuracion);
            return configuracion;
        }

        /// <summary>
        /// Migra la base de la configuracion con el Setup de la consola
        /// </summary>
        public static void Migrar(Configuracion configuracion)
        {
            Consola.Inicial.Setup.Configuracion = configuracion;
            Consola.Inicial.Setup.iniciarMigracion();
        }

        public static int PuertoLibre()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int puerto = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return puerto;
        }

        public static string DatosApi => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "datos");
    }
}
