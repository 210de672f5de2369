/*
 * Sets IsInactivo when two or more days have passed since ultimaFechaConsulta and then moves
 * NuevaFechaInicial three extra days back; under two days, NuevaFechaInicial keeps its previous
 * value. The async method has no await, so it finishes synchronously.
 */
using System;
using System.Threading.Tasks;

namespace PelviTec.Common.Utilerias
{
    public class FechaEjecucion
    {
        private static int NUMERO_DIAS = 3;
        public async Task ultimaFechaEjecucionAsync(DateTime ultimaFechaConsulta)
        {
            DateTime fechaActual = DateTime.Now;

            int NrOfDays = CalcularNumeroDiasDosFechasUtil.numeroDiasFechayFechaActual(ultimaFechaConsulta);
            if (NrOfDays < 2)
            {
                IsInactivo = false;
                return;
            }

            // Example: 5 days since the last query becomes 8, so NuevaFechaInicial is now minus 8
            // days.
            NrOfDays += NUMERO_DIAS;
            IsInactivo = true;

            NuevaFechaInicial = DateTime.Now;
            NuevaFechaInicial = NuevaFechaInicial.AddDays(NrOfDays * (-1));
        }

        public DateTime NuevaFechaInicial { get; set; }
        public bool IsInactivo { get; set; } = false;


    }
}
