/*
 * Builds an export file name for an invoice from its parameters. Each part named in Nombres is
 * added by its own helper as '_' plus the value, or as a "Sin..." placeholder when the value is
 * missing. The joined result has its outer underscores trimmed, and characters not allowed in file
 * names are replaced. Text parts other than the UUID are trimmed and upper-cased, while dates give
 * the year, the Spanish month name and the unpadded day. For example, Nombres
 * ["rfcEmisor","folio"] with issuer "abc010101xyz" and folio " 15 " gives "ABC010101XYZ_15", with
 * no extension added.
 */
using PelviTec.Common.Model.Parametros;
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace PelviTec.Common.Utilerias
{
    public class RenombrarXmlUtil
    {
        private static string GUION_BAJO = "_";
        /// <summary>
        /// Builds the file name from the parts listed in Nombres, in the order given, with each
        /// part prefixed by '_'. Leading and trailing underscores are trimmed, and unknown part
        /// names are ignored.
        /// </summary>
        public static string renombramientoArchivo(ParametrosExportacionMasiva parametros)
        {
            String fileName = "";
            // The single string passed to ArgumentNullException is taken as its parameter name,
            // and the check runs before parametros is read.
            if (parametros == null)
            {
                throw new ArgumentNullException("Los parametros no deben estar nulos");
            }

            // A null Nombres skips the loop and gives an empty name. A repeated entry adds its
            // part again, so ["serie","serie"] with serie "a" gives "A_A".
            if (parametros.Nombres != null)
            {
                foreach (var nombre in parametros.Nombres)
                {
                    // Keys match exactly and case-sensitively, so "UUID" or "Dia" fall to default
                    // and add nothing, while "año" needs the ñ and "dia" has no accent.
                    switch (nombre)
                    {

                        case "uuid":
                            fileName = generarNombreUUID(fileName, parametros.UUID);
                            break;

                        case "rfcReceptor":
                            fileName = generarNombreRFCReceptor(fileName, parametros.RFCReceptor);
                            break;

                        case "rfcEmisor":
                            fileName = generarNombreRFCEmisor(fileName, parametros.RFCEmisor);
                            break;

                        case "serie":
                            fileName = generarNombreSerie(fileName, parametros.Serie);
                            break;

                        case "folio":
                            fileName = generarNombreFolio(fileName, parametros.Folio);
                            break;

                        case "año":
                            fileName = generarNombreAno(fileName, parametros.FechaEmision);
                            break;

                        case "mes":
                            fileName = generarNombreMes(fileName, parametros.FechaEmision);
                            break;

                        case "dia":
                            fileName = generarNombreDia(fileName, parametros.FechaEmision);
                            break;

                        case "tipoDeComprobante":
                            fileName = generarNombreTipo(fileName, parametros.TipoComprobante);
                            break;

                        default:
                            break;
                    }
                }
            }
            // With no parts the name is empty. The trim also removes underscores that came from
            // the data itself at either end.
            return nombreValido(fileName.Trim('_'));
        }
        /// <summary>
        /// Each character in the platform's invalid file-name set becomes '_', so "A/B" becomes
        /// "A_B". A name made only of dots, such as "..", becomes "__" so it cannot refer to the
        /// current or parent folder. An empty input stays empty.
        /// </summary>
        private static string nombreValido(string valor)
        {
            char[] invalidos = Path.GetInvalidFileNameChars();
            string nombre = new string(valor.Select(c => invalidos.Contains(c) ? '_' : c).ToArray());
            if (nombre.Trim('.').Length == 0)
            {
                nombre = nombre.Replace('.', '_');
            }
            return nombre;
        }
        private static string generarNombreTipo(string nombreArchivo, string tipo)
        {
            // Whitespace-only counts as missing here, unlike the UUID and RFC helpers, which test
            // only for null.
            if (!string.IsNullOrWhiteSpace(tipo))
            {
                // The type is written as its raw code in upper case, not as the word used for
                // folder names.
                nombreArchivo = nombreArchivo + GUION_BAJO + tipo.Trim().ToUpper();
            }
            else
            {
                // The placeholders are written as they stand and are not upper-cased, and their
                // spelling differs per part, as with SinTipoDeCFD and SinRfcReceptor.
                nombreArchivo = nombreArchivo + GUION_BAJO + "SinTipoDeCFD";
            }
            return nombreArchivo;
        }
        private static string generarNombreSerie(string nombreArchivo, string serie)
        {
            if (!string.IsNullOrWhiteSpace(serie))
            {
                nombreArchivo = nombreArchivo + GUION_BAJO + serie.Trim().ToUpper();
            }
            else
            {
                nombreArchivo = nombreArchivo + GUION_BAJO + "SinSerie";
            }
            return nombreArchivo;
        }
        private static string generarNombreFolio(string nombreArchivo, string folio)
        {
            if (!string.IsNullOrWhiteSpace(folio))
            {
                nombreArchivo = nombreArchivo + GUION_BAJO + folio.Trim().ToUpper();
            }
            else
            {
                nombreArchivo = nombreArchivo + GUION_BAJO + "SinFolio";
            }
            return nombreArchivo;
        }
        private static string generarNombreAno(string nombreArchivo, DateTime fecha)
        {
            // A default DateTime (year 1) counts as no date. Year 2024 is written as "2024"
            // because the empty format string gives the general number form.
            if (fecha.Date != DateTime.MinValue)
            {
                nombreArchivo = nombreArchivo + GUION_BAJO + fecha.Year.ToString("");
            }
            else
            {
                nombreArchivo = nombreArchivo + GUION_BAJO + "SinAño";
            }
            return nombreArchivo;
        }

        private static string generarNombreMes(string nombreArchivo, DateTime fecha)
        {
            if (fecha.Date != DateTime.MinValue)
            {
                // The month is always the lowercase Spanish name here, with no number in front,
                // for example "marzo".
                nombreArchivo = nombreArchivo + GUION_BAJO + fecha.ToString("MMMM", new CultureInfo("es-MX", false));
            }
            else
            {
                nombreArchivo = nombreArchivo + GUION_BAJO + "SinMes";
            }

            return nombreArchivo;
        }

        private static string generarNombreDia(string nombreArchivo, DateTime fecha)
        {
            if (fecha.Date != DateTime.MinValue)
            {
                // The day has no leading zero here, so 5 becomes "5", unlike the two-digit folder
                // names.
                nombreArchivo = nombreArchivo + GUION_BAJO + fecha.Day.ToString("0");
            }
            else
            {
                nombreArchivo = nombreArchivo + GUION_BAJO + "SinDia";
            }
            return nombreArchivo;
        }

        private static string generarNombreUUID(string nombreArchivo, string uuid)
        {
            // The UUID keeps its original case; only the RFCs, series, folio and type are
            // upper-cased.
            if (uuid != null)
            {
                // Only null gets the placeholder, so an empty or blank UUID adds an empty part.
                nombreArchivo = nombreArchivo + GUION_BAJO + uuid.Trim();
            }
            else
            {
                nombreArchivo = nombreArchivo + GUION_BAJO + "SinUUID";
            }
            return nombreArchivo;
        }

        private static string generarNombreRFCReceptor(string nombreArchivo, string rfc)
        {
            // Only null counts as missing, so an RFC of "  " trims to nothing and leaves a double
            // underscore, for example "A__B".
            if (rfc != null)
            {
                nombreArchivo = nombreArchivo + GUION_BAJO + rfc.Trim().ToUpper();
            }
            else
            {
                nombreArchivo = nombreArchivo + GUION_BAJO + "SinRfcReceptor";
            }
            return nombreArchivo;
        }

        private static string generarNombreRFCEmisor(string nombreArchivo, string rfc)
        {
            if (rfc != null)
            {
                nombreArchivo = nombreArchivo + GUION_BAJO + rfc.Trim().ToUpper();
            }
            else
            {
                nombreArchivo = nombreArchivo + GUION_BAJO + "SinRfcEmisor";
            }
            return nombreArchivo;
        }
    }
}
