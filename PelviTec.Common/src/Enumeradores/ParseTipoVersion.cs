/*
 * Turns a CFDI version choice, given as a string or as TipoVersion, into "3.3", "4.0" or "3.2". An
 * empty string stands for all versions.
 */
using System;

namespace PelviTec.Common.Enumeradores
{
    public class ParseTipoVersion
    {
        public static String parseSatTipoVersion(String version)
        {
            String r = "";

            switch (version)
            {
                case "3.3":
                    r = "3.3";
                    break;

                case "4.0":
                    r = "4.0";
                    break;


                case "3.2":
                    r = "3.2";
                    break;

                case "TODOS":
                    r = "";
                    break;

            }



            return r;
        }

        public static String parseSatTipoVersionToDescripcion(TipoVersion TipoVersion)
        {
            String r = "";

            switch (TipoVersion)
            {
                case TipoVersion.TRES_TRES:
                    r="3.3";
                    break;

                case TipoVersion.CUATRO_CERO:
                    r = "4.0";
                    break;


                case TipoVersion.TRES_DOS:
                    r = "3.2";
                    break;

                // AMBOS and any undefined enum value both give an empty string.
                case TipoVersion.AMBOS:
                    r = "";
                    break;

                default:
                    r = "";
                    break;

            }



            return r;
        }

    }
}
