/*
 * Maps a day count, or an hour count given as text, onto a TipoRangoFechaBusquedaCFDI search
 * range. Both methods fall back to the three-day range instead of rejecting unknown input.
 */
namespace PelviTec.Common.Enumeradores
{
    public class ParseTipoRangoFechaBusquedaCFDI
    {
        /// <summary>
        /// diaAtras is compared with each member's underlying integer; any other number, such as 0
        /// or 5, yields TRES_DIA_ATRAS.
        /// </summary>
        public static TipoRangoFechaBusquedaCFDI parseIntToEnum(int diaAtras)
        {
            var tipo = TipoRangoFechaBusquedaCFDI.TRES_DIA_ATRAS;
            switch (diaAtras)
            {
                case (int)TipoRangoFechaBusquedaCFDI.UN_DIA_ATRAS:
                    tipo = TipoRangoFechaBusquedaCFDI.UN_DIA_ATRAS;
                    break;
                case (int)TipoRangoFechaBusquedaCFDI.DOS_DIAS_ATRAS:
                    tipo = TipoRangoFechaBusquedaCFDI.DOS_DIAS_ATRAS;
                    break;
                case (int)TipoRangoFechaBusquedaCFDI.TRES_DIA_ATRAS:
                    tipo = TipoRangoFechaBusquedaCFDI.TRES_DIA_ATRAS;
                    break;
            }

            return tipo;
        }

        /// <summary>
        /// Returns an integer rather than the enum, for example "48" gives (int)DOS_DIAS_ATRAS;
        /// null, "96" or " 24" get the literal 3.
        /// </summary>
        public static int parseHorasIntToEnum(string horas)
        {
            var tipo = 3;
            switch (horas)
            {
                case ("24"):
                    tipo = (int)TipoRangoFechaBusquedaCFDI.UN_DIA_ATRAS;
                    break;
                case ("48"):
                    tipo = (int)TipoRangoFechaBusquedaCFDI.DOS_DIAS_ATRAS;
                    break;
                case ("72"):
                    tipo = (int)TipoRangoFechaBusquedaCFDI.TRES_DIA_ATRAS;
                    break;
            }

            return tipo;
        }
    }
}
