/*
 * Runs the sync scheduler's static methods against the real Windows Task Scheduler: it creates a
 * task, reads it back, replaces it with a disabled one and then deletes it. All calls act on one
 * shared scheduled task, so the assertions rely on this order of calls.
 */
using Microsoft.Win32.TaskScheduler;
using PelviTec.Core.Servicios.ProgramadorSincronizacion;
using System;
using System.Linq;
using Xunit;

namespace PelviTec.Tests
{
    public class ProgramadorTests
    {
        /// <summary>
        /// The text format that getSiguienteFechaTarea returns and that every expected date here is
        /// formatted with.
        /// </summary>
        private const string FORMATO = "dd/MM/yyyy HH:mm:ss tt";

        [Fact]
        public void LaSincronizacionSeProgramaSeReemplazaYSeBorra()
        {
            var configuracion = Entorno.Configuracion("/");
            configuracion.Tarea.RepetirSincronizacion = "30";
            var inicio = DateTime.Now.AddHours(2);
            ProgramadorSincronizacionService.crearTarea(configuracion, null, inicio, true);

            var tarea = ProgramadorSincronizacionService.getTarea();
            Assert.Equal("AlsaZa", tarea.Name);
            Assert.EndsWith("PelviTec.Consola.exe", ((ExecAction)tarea.Definition.Actions.Single()).Path);
            // A start two hours ahead is still in the future, so the next run is the start itself.
            Assert.Equal(inicio.ToString(FORMATO), ProgramadorSincronizacionService.getSiguienteFechaTarea());

            Assert.True(tarea.Definition.Settings.Enabled);

            var pasado = DateTime.Now.AddMinutes(-45);
            // Scheduling again with the same configuration must replace the existing task, and
            // passing false here is expected to leave it disabled.
            ProgramadorSincronizacionService.crearTarea(configuracion, null, pasado, false);
            Assert.Single(new TaskService().RootFolder.GetTasks());
            Assert.False(ProgramadorSincronizacionService.getTarea().Definition.Settings.Enabled);
            // With the 30-minute repeat set above and a start 45 minutes ago, the run at +30 (15
            // minutes ago) has passed, so the next run is at +60 (15 minutes ahead).
            Assert.Equal(pasado.AddMinutes(60).ToString(FORMATO), ProgramadorSincronizacionService.getSiguienteFechaTarea());

            ProgramadorSincronizacionService.deleteTarea();
            Assert.Equal("No hay fecha de sincronización", ProgramadorSincronizacionService.getSiguienteFechaTarea());
        }
    }
}
