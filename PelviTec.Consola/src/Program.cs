/*
 * Runs the console program: Main registers a console control handler, runs Setup, shows a banner,
 * and then blocks on the asynchronous query loop in ConsultaManager. The process ends through
 * Environment.Exit, with code 0 on success and 1 on any exception. Ctrl+C, Ctrl+Break, closing the
 * window, logoff and shutdown all go to Handler, which logs the event and exits with code 0. The
 * kernel32 imports also let the console's quick edit mode be switched off or on.
 */
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros.ConexionBaseDatos;
using PelviTec.Core.Servicios.Consultas;
using Serilog;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
namespace PelviTec.Consola
{
    class Program
    {
        #region Config Base 
        /// <summary>
        /// Holds a copy of Setup.Configuracion, taken after setup, for MainAsync to use.
        /// </summary>
        private static Configuracion Configuracion;
        #endregion

        #region Configuración Consola
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr GetConsoleWindow();

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool GetConsoleMode(IntPtr hConsoleHandle, out int lpMode);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool SetConsoleMode(IntPtr hConsoleHandle, int ioMode);

        /// <summary>
        /// Together with ExtendedFlags this forms the mask 0x40 | 0x80 = 0xC0, used by the two
        /// quick edit methods.
        /// </summary>
        const int QuickEditMode = 0x0040;
        const int ExtendedFlags = 0x0080;

        #region AntiCerrar
        [DllImport("Kernel32")]
        private static extern bool SetConsoleCtrlHandler(SetConsoleCtrlEventHandler handler, bool add);
        private delegate bool SetConsoleCtrlEventHandler(CtrlType sig);
        // Kept for the whole run, so the collector cannot free the delegate that native code calls.
        private static SetConsoleCtrlEventHandler _handler;

        /// <summary>
        /// The numeric values are the control codes Windows passes to the handler; codes 3 and 4
        /// are not listed.
        /// </summary>
        private enum CtrlType
        {
            CTRL_C_EVENT = 0,
            CTRL_BREAK_EVENT = 1,
            CTRL_CLOSE_EVENT = 2,
            CTRL_LOGOFF_EVENT = 5,
            CTRL_SHUTDOWN_EVENT = 6
        }
        #endregion
        #endregion

        static void Main(string[] args)
        {
            int codigoSalida = 0;
            try
            {
                _handler = new SetConsoleCtrlEventHandler(Handler);
                // Passing true adds Handler to the process's list of control handlers.
                SetConsoleCtrlHandler(_handler, true);

                Inicial.Setup.iniciarTodo();
                // Must follow iniciarTodo, since the setup step is what fills Setup.Configuracion.
                Configuracion = Inicial.Setup.Configuracion;
                Console.WriteLine(Figgle.FiggleFonts.Standard.Render("AlsaZa V3"));
                Thread.Sleep(2000);

                // Wait blocks Main until the query loop ends; an exception inside it reaches the
                // catch below wrapped in an AggregateException.
                MainAsync().Wait();
                Thread.Sleep(500);
            }
            catch (Exception e)
            {
                // If setup failed before iniciarLog ran, Log.Logger is still Serilog's default
                // silent logger and nothing is written.
                Log.Error(e, "Error desde el main");
                codigoSalida = 1;
                // Keeps the process alive for 50 seconds before it exits with code 1.
                Thread.Sleep(50000);
            }
            // A failure exits with code 1.
            Environment.Exit(codigoSalida);
        }

        /// <summary>
        /// Needs Configuracion to be set first, so it is only called after setup in Main.
        /// </summary>
        static async Task MainAsync()
        {
            var consultaService = new ConsultaManager(Configuracion);
            await consultaService.consultarAsync();
        }

        /// <summary>
        /// For example, a mode of 0x1F7 masked with ~0xC0 becomes 0x137, clearing only the quick
        /// edit and extended bits.
        /// </summary>
        private void DisableQuickEdit()
        {
            var consoleHandle = GetConsoleWindow();

            if (!GetConsoleMode(consoleHandle, out int consoleMode))
            {
                // ERROR: Unable to get console mode.
                return;
            }

            // Clear the quick edit and extended flags bits in the mode flags
            consoleMode &= ~(ExtendedFlags | QuickEditMode);

            // set the new mode
            if (!SetConsoleMode(consoleHandle, consoleMode))
            {
                // ERROR: Unable to set console mode
            }

        }
        private void EnableQuickEdit()
        {
            // EDITACIÓN RÁPIDA HABILITADA
            //------------------------------------------------------------
            var consoleHandle = GetConsoleWindow();

            if (!GetConsoleMode(consoleHandle, out int consoleMode))
            {
                // ERROR: Unable to get console mode.
                return;
            }
            // Sets both bits, so any mode value ends with 0xC0 set.
            consoleMode |= ExtendedFlags | QuickEditMode;
            if (!SetConsoleMode(consoleHandle, consoleMode))
            {
                // ERROR: Unable to set console mode
            }
        }

        /// <summary>
        /// Each listed signal ends the process inside the switch. Only an unlisted signal reaches
        /// the final return false, which leaves it to the next handler.
        /// </summary>
        private static bool Handler(CtrlType signal)
        {
            switch (signal)
            {
                case CtrlType.CTRL_C_EVENT:
                case CtrlType.CTRL_BREAK_EVENT:
                case CtrlType.CTRL_LOGOFF_EVENT:
                case CtrlType.CTRL_CLOSE_EVENT:
                case CtrlType.CTRL_SHUTDOWN_EVENT:
                    Log.Information("La aplicación finalizo por el usuario");
                    // Exits with code 0 even on window close or shutdown, so the exit code cannot
                    // tell a user stop from a normal run.
                    Environment.Exit(0);
                    break;
            }
            return false;
        }
    }
}
