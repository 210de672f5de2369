/*
 * Returns whole days from the given date to now, rounded to the nearest integer; a future date
 * gives a negative count and null throws.
 */
using System;

namespace PelviTec.Common.Utilerias
{
    public class CalcularNumeroDiasDosFechasUtil
    {
        public static int numeroDiasFechayFechaActual(DateTime? fecha)
        {
            int dias = 0;
            DateTime fechaActual = DateTime.Now;
            if (!fecha.HasValue)
                throw new Exception("Se debe agregar la fecha");
            dias = Convert.ToInt32((fechaActual - fecha.Value).TotalDays);
            return dias;
        }
    }
}
