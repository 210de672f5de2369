/*
 * Converts between the one-letter comprobante type keys and their Spanish names in both
 * directions, matching input case-insensitively through ToUpper.
 */
using System;

namespace PelviTec.Common.Utilerias
{
    public class TipoComprobanteUtil
    {
        public static String parseCadenaToClave(string tipoComprobante)
        {
            string tipo = "";

            if (tipoComprobante != null)
            {
                switch (tipoComprobante.ToUpper())
                {
                    case "INGRESO":
                        tipo = "I";
                        break;
                    case "EGRESO":
                        tipo = "E";
                        break;
                    case "TRASLADADO":
                        tipo = "T";
                        break;
                    case "NOMINA":
                        tipo = "N";
                        break;
                    case "NÓMINA":
                        tipo = "N";
                        break;
                    case "PAGO":
                        tipo = "P";
                        break;
                    case "TODOS":
                        tipo = "";
                        break;
                    default:
                        tipo = tipoComprobante;
                        break;
                }
            }
            return tipo;
        }

        public static String parseClaveToCadena(string clave)
        {
            string tipo = "";
            if (clave != null)
            {
                switch (clave.ToUpper())
                {
                    case "I":
                        tipo = "INGRESO";
                        break;
                    case "E":
                        tipo = "EGRESO";
                        break;
                    case "T":
                        tipo = "TRASLADADO";
                        break;
                    case "N":
                        tipo = "NÓMINA";
                        break;
                    case "P":
                        tipo = "PAGO";
                        break;
                    case "TODOS":
                        tipo = "";
                        break;
                    default:
                        tipo = clave;
                        break;
                }
            }
            return tipo;
        }
    }
}
