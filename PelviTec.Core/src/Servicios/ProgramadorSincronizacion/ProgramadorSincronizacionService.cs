/*
 * Registers, removes and inspects a Windows Task Scheduler task that runs the console executable
 * on a repeating time trigger. crearTarea picks the executable path and then calls
 * programarDiario, which replaces any task with the same name and registers a new definition. The
 * static NOMBRE_TAREA is shared state: programarDiario overwrites it with each non-blank name it
 * registers, and deleteTarea and getTarea look the task up by that value. A delete or lookup
 * therefore finds the task from the last registration in this process, or the default name if none
 * has run yet.
 */
using System;
using System.Linq;
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model.Configuraciones;
using Microsoft.Win32.TaskScheduler;
using Serilog;

namespace PelviTec.Core.Servicios.ProgramadorSincronizacion
{
    public class ProgramadorSincronizacionService
    {
        /// <summary>
        /// Mutable on purpose: programarDiario sets it, and deleteTarea and getTarea match against
        /// it ignoring case.
        /// </summary>
        public static string NOMBRE_TAREA = "AlsaZa";
        public static string AppConsolaProduccion = "PelviTec.Consola.exe";

        public static void crearTarea(Configuracion configuracion, string pathEXE, DateTime fechaInicial, bool enabled)
        {
            var directorioBase = AppDomain.CurrentDomain.BaseDirectory;
            // When the base directory contains this text, pathEXE is replaced by a hard-coded
            // console path chosen by a second substring check. Otherwise the executable is
            // expected next to the running assembly.
            if (directorioBase.Contains("Visual Studio"))
            {
                //Visual studio
                string pathDirectorio = System.AppDomain.CurrentDomain.BaseDirectory;
                string path = "";

                if (pathDirectorio.Contains("pelvotra"))
                {
                    path =   @"C:\Users\pelvotra\Documents\Visual Studio 2017\proyecto\CSV V3 Desk\csv3_desk\CSV_V3Desktop\UI\Consola\PelviTec.Consola\bin\Debug\"+ "PelviTec.Consola.exe";
                }
                else
                {
                    path = @"C:\Users\QuanoMex\Documents\Visual Studio 2017\Proyectos\csv3_desk\CSV_V3Desktop\UI\Consola\PelviTec.Consola\bin\Debug\PelviTec.Consola.exe";
                }


                if (path != null)
                {
                    pathEXE = path;
                }
            }
            else
            {                
                //Produccion
                pathEXE = System.IO.Path.Combine(directorioBase, AppConsolaProduccion);
            }

            // The task name is always "AlsaZa", whatever NOMBRE_TAREA held before.
            programarDiario(fechaInicial, pathEXE, configuracion, "AlsaZa", enabled);
        }

        /// <summary>
        /// Programa una tarea en el calendario de Windows que se repite cada cierto intervalo.
        /// </summary>
        /// <param name="fecha">fecha en que se debe iniciar a ejecutar esta tarea</param>
        /// <param name="pathEXE">path del Archivo que deberá ser ejecutado</param>
        /// <param name="enabled">false registra la tarea deshabilitada</param>
        public static void programarDiario(DateTime fecha, string pathEXE, Configuracion configuracion = null, string nombreTarea = "AlsaZa", bool enabled = true)
        {
            // A null or blank name leaves NOMBRE_TAREA at its previous value. Lookup and
            // registration then use the empty string through the ?? fallbacks below.
            if (!string.IsNullOrWhiteSpace(nombreTarea))
            {
                NOMBRE_TAREA = nombreTarea;
            }
            using (var ts = new TaskService())
            {
                // Any existing task with this name is deleted first, so each call leaves one
                // definition under the name.
                if (ts.RootFolder.Tasks.Exists(nombreTarea ?? ""))
                    ts.RootFolder.DeleteTask(nombreTarea ?? "", true);
                var td = ts.NewTask();

                td.RegistrationInfo.Description =
                    "Sincronización de los comprobantes";
                td.RegistrationInfo.Author = "AlsaZa";

                var timeTrigger = new TimeTrigger
                {
                    StartBoundary = fecha,
                    Repetition = { Interval = configuracion != null ? TimeSpan.FromMinutes(double.Parse(configuracion.Tarea.RepetirSincronizacion)) : TimeSpan.Zero },
                    ExecutionTimeLimit = TimeSpan.FromHours(8)
                };
                td.Triggers.Add(timeTrigger);

                td.Actions.Add(new ExecAction(pathEXE, null, ""));
                if (configuracion != null)
                {
                    // A hidden task runs with the interactive user's token at the highest run
                    // level; a visible one keeps the default principal.
                    if (configuracion.Tarea.IsOcultar)
                    {
                        //Ocultar
                        td.Principal.LogonType = TaskLogonType.InteractiveToken;
                        td.Principal.RunLevel = TaskRunLevel.Highest;
                        td.Settings.Hidden = configuracion.Tarea.IsOcultar;
                    }
                    else
                    {
                        td.Settings.Hidden = configuracion.Tarea.IsOcultar;//Mostrar
                    }
                }
                // IgnoreNew skips a scheduled start while an earlier run is still going. The
                // trigger's own limit is 8 hours, and this task-level limit is 3 days.
                td.Settings.MultipleInstances = TaskInstancesPolicy.IgnoreNew;
                td.Settings.Enabled = enabled;
                td.Settings.DisallowStartIfOnBatteries = false;
                td.Settings.StopIfGoingOnBatteries = false;
                td.Settings.ExecutionTimeLimit = TimeSpan.FromDays(3d);

                ts.RootFolder.RegisterTaskDefinition(nombreTarea ?? "", td);
            }
        }

        public static void deleteTarea()
        {
            using (var ts = new TaskService())
            {
                // Names are compared in lower case, so a task registered with different casing is
                // still found.
                var t = ts.RootFolder.GetTasks()
                    .Where(tarea => tarea.Name.ToLower() == NOMBRE_TAREA.ToLower()).FirstOrDefault();
                if (t != null)
                {
                    ts.RootFolder.DeleteTask(NOMBRE_TAREA, true);
                }
            }
        }

        public static Microsoft.Win32.TaskScheduler.Task getTarea()
        {
            // A new TaskService is opened for each lookup, and the returned Task stays tied to it.
            var ts = new TaskService();
            var task = ts.RootFolder.GetTasks()
                .Where(tarea => tarea.Name.ToLower() == NOMBRE_TAREA.ToLower()).FirstOrDefault();
            return task;
        }

        public static string getSiguienteFechaTarea()
        {
            try
            {
                var task = getTarea();
                if (task != null)
                {
                    Trigger trigger = task.Definition.Triggers.FirstOrDefault();
                    if(trigger != null)
                    {
                        if (trigger.Enabled)
                        {
                            // A first trigger of any other type makes this cast throw; the catch
                            // below logs it and the method falls through to the fallback message.
                            TimeTrigger t = (TimeTrigger)trigger;
                            // The next run time is reported only when the task exists and its
                            // first trigger is enabled. Every other case returns the fixed
                            // message.
                            return task.NextRunTime.ToString("dd/MM/yyyy HH:mm:ss tt");
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Log.Error(ex, "No hay fecha de sincronización");
            }

            return "No hay fecha de sincronización";
        }
    }
}
