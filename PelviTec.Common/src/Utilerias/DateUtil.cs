/*
 * Date helpers that turn a DateTime into strings for a day's start or end and for file names, and
 * that compute a search start date a set number of days back at midnight, with obtenerDia mapping
 * each TipoRangoFechaBusquedaCFDI value to a day offset.
 */
using PelviTec.Common.Enumeradores;
using System;

namespace PelviTec.Common.Utilerias
{
    public class DateUtil
    {
        /// <summary>
        /// Capital Z is not a format specifier, so it is written as a literal letter; the value is
        /// not converted to UTC.
        /// </summary>
        public const string DateFormat = "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffZ";

        public static string DateForFile()
        {
            // Dots separate hour, minute and second because colons are not allowed in Windows file
            // names.
            return DateTime.Now.ToString(@"yyyy'-'MM'-'dd HH'.'mm'.'ss");
        }

        public const string DateFormatInicial = "yyyy-MM-dd";
        public const string DateFormatFinal = "yyyy-MM-ddTHH:mm:ss";

        public static string convertDateTimeToStringFormat_yyyy_MM_dd_23_59_59(DateTime fecha)
        {
            // Only the date comes from fecha; the time is fixed text, though each colon becomes
            // the current culture's time separator.
            string fechactualString = Convert.ToDateTime(fecha).ToString("yyyy-MM-dd 23:59:59");
            return fechactualString;
        }
        public static string convertDateTimeToStringFormat_yyyy_MM_dd_00_00_00(DateTime fecha)
        {
            string fechactualString = Convert.ToDateTime(fecha).ToString("yyyy-MM-dd 00:00:00");
            return fechactualString;
        }

        public static string convertDateTimeToStringCultureInfoFormat_yyyy_MM_dd_00_00_00(DateTime fecha)
        {
            System.Globalization.CultureInfo cultureInfoMx = new System.Globalization.CultureInfo("es-MX");
            string fechactualString = Convert.ToDateTime(fecha, cultureInfoMx.DateTimeFormat).ToString("yyyy-MM-ddT00:00:00");
            return fechactualString;
        }

        public static string convertDateTimeToStringCultureInfoFormat_yyyy_MM_dd_23_59_59(DateTime fecha)
        {
            System.Globalization.CultureInfo cultureInfoMx = new System.Globalization.CultureInfo("es-MX");
            string fechactualString = Convert.ToDateTime(fecha, cultureInfoMx.DateTimeFormat).ToString("yyyy-MM-ddT23:59:59");
            return fechactualString;
        }

        public static DateTime getFechaInicialTipoRangoFechaBusquedaCFDIAtras(TipoRangoFechaBusquedaCFDI tipoRangoFechaBusquedaCFDI)
        {
            DateTime fecha = DateTime.Now;
            // Example: TRES_DIA_ATRAS subtracts 3 days from now, and the formatting below drops
            // the time, so the result is that day at 00:00:00.
            DateTime fechaInicial = fecha.AddDays(obtenerDia(tipoRangoFechaBusquedaCFDI));

            System.Globalization.CultureInfo cultureInfoMx = new System.Globalization.CultureInfo("es-MX");
            string fechaInicialString = Convert.ToDateTime(fechaInicial, cultureInfoMx.DateTimeFormat).ToString("yyyy-MM-ddT00:00:00");
            return Convert.ToDateTime(fechaInicialString);
        }

        /// <summary>
        /// Any enum value not listed returns 0, so the start date becomes today at midnight.
        /// </summary>
        private static double obtenerDia(TipoRangoFechaBusquedaCFDI tipoRangoFechaBusquedaCFDI)
        {
            double dias = 0;
            switch (tipoRangoFechaBusquedaCFDI)
            {
                case TipoRangoFechaBusquedaCFDI.UN_DIA_ATRAS:
                    dias = -1;

                    break;
                case TipoRangoFechaBusquedaCFDI.DOS_DIAS_ATRAS:
                    dias = -2;
                    break;
                case TipoRangoFechaBusquedaCFDI.TRES_DIA_ATRAS:
                    dias = -3;
                    break;
            }
            return dias;
        }
    }
}
