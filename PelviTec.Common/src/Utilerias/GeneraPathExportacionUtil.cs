/*
 * Builds a nested export folder path for one document by adding one subfolder for each entry in
 * parametros.Carpetas, in list order. Each segment comes from a field of the document, such as an
 * RFC, a date part, the type, serie, folio, status or movement. Each generarPath helper returns
 * the path plus a backslash and one segment, uses a fixed 'Sin...' name when the field is missing,
 * and passes free text through nombreCarpeta so it forms a valid folder name. Only the string is
 * built; no directories are created here.
 */
using PelviTec.Common.Model;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace PelviTec.Common.Utilerias
{
    public class GeneraPathExportacionUtil
    {
        /// <summary>
        /// Segments are joined with a literal backslash rather than Path.Combine, so the result
        /// always uses Windows separators.
        /// </summary>
        private static string BARRA_INVERTIDA = @"\";

        /// <summary>
        /// Replaces every character Windows rejects in file names with '_'. A name made only of
        /// dots, such as '.' or '..', would point to the current or parent folder, so its dots
        /// become underscores and '..' gives '__'. An empty input stays empty.
        /// </summary>
        private static string nombreCarpeta(string valor)
        {
            char[] invalidos = Path.GetInvalidFileNameChars();
            string nombre = new string(valor.Select(c => invalidos.Contains(c) ? '_' : c).ToArray());
            if (nombre.Trim('.').Length == 0)
            {
                nombre = nombre.Replace('.', '_');
            }
            return nombre;
        }

        public static string generarPath(string path,ParametrosExportacionMasiva parametros)
        {
            // Throws ArgumentNullException when path is blank or parametros is null; the single
            // string argument becomes the parameter name, not the message.
            if (String.IsNullOrWhiteSpace(path) || parametros == null)
            {
                throw new ArgumentNullException("El path no debe estár vaciá");
            }

            if (parametros.Carpetas != null)
            {
                // The order of Carpetas sets the nesting, so ['Año','Mes'] gives path, then a year
                // folder, then a month folder inside it. Entries that match no case are skipped,
                // and a repeated entry adds its segment again.
                foreach (var carpeta in parametros.Carpetas)
                {
                    switch (carpeta)
                    {

                        // Labels are compared exactly, including case and accents, so 'Dia' or
                        // 'año' match nothing.
                        case "RFCReceptor":
                            path = generarPathRFCReceptor(path, parametros.RFCReceptor);
                            break;
                        case "RFCEmisor":
                            path = generarPathRFCEmisor(path, parametros.RFCEmisor);
                            break;
                        case "Día":
                            path = generarPathDia(path, parametros.FechaEmision);
                            break;
                        case "Mes":
                            path = generarPathMes(path, parametros);
                            break;
                        case "Año":
                            path = generarPathAno(path, parametros.FechaEmision);
                            break;
                        case "Tipo":
                            path = generarPathTipo(path, parametros.TipoComprobante);
                            break;
                        case "Serie":
                            path = generarPathSerie(path, parametros.Serie);
                            break;
                        case "Folio":
                            path = generarPathFolio(path, parametros.Folio);
                            break;
                        case "Serie-Folio":
                            path = generarPathSerieFolio(path, parametros.Serie, parametros.Folio);
                            break;
                        case "RFCEmpresa":
                            path = generarRFCEmpresa(path, parametros.ListaEmpresa, parametros.Movimiento, parametros.RFCEmisor, parametros.RFCReceptor);
                            break;
                        case "Estatus":
                            path = generarPathEstatus(path, parametros.Estatus);
                            break;
                        case "Movimiento":
                            path = generarPathMovimiento(path, parametros.Movimiento);
                            break;
                    }
                }
            }
            return path;
        }


        private static string generarPathRFCReceptor(string path, string rfc)
        {
            // Only null falls back to 'SinRFCReceptor'; an empty or blank RFC trims to an empty
            // segment and leaves the path ending in a backslash.
            if (rfc != null)
            {
                path = path + BARRA_INVERTIDA + nombreCarpeta(rfc.Trim());
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinRFCReceptor";
            }
            return path;
        }
        private static string generarPathRFCEmisor(string path, string rfc)
        {
            if (rfc != null)
            {
                path = path + BARRA_INVERTIDA + nombreCarpeta(rfc.Trim());
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinRFCEmisor";
            }
            return path;
        }

        private static string generarPathAno(string path, DateTime fecha)
        {
            // Checks for the default DateTime, whatever the current culture's date format.
            if (fecha.Date != DateTime.MinValue)
            {
                // An empty format string works like plain ToString(), giving just the year digits.
                path = path + BARRA_INVERTIDA + fecha.Year.ToString("");
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinAño";
            }
            return path;
        }

        /// <summary>
        /// When FechaEmision is not the default value, parametros.Configuracion and its Exportacion
        /// must be set, or the property access throws.
        /// </summary>
        private static string generarPathMes(string path, ParametrosExportacionMasiva parametros)
        {
            DateTime fecha = parametros.FechaEmision;
            if (fecha.Date != DateTime.MinValue)
            {
                if (parametros.Configuracion.Exportacion.IsMesesOrdenamiento)
                {
                    CultureInfo culture = new CultureInfo("es-MX", false);
                    string monthName = fecha.ToString("MMMM", culture);
                    string mesEnTitulo = culture.TextInfo.ToTitleCase(monthName);
                    // With IsMesesOrdenamiento, a March date becomes '03. Marzo' so folders sort
                    // in calendar order; otherwise the folder is the es-MX month name 'marzo',
                    // which sorts alphabetically.
                    path = path + BARRA_INVERTIDA + fecha.Month.ToString("d2") + ". " + mesEnTitulo;
                }
                else
                {
                    path = path + BARRA_INVERTIDA + fecha.ToString("MMMM", new CultureInfo("es-MX", false));
                }

            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinMes";
            }

            return path;
        }

        private static string generarPathDia(string path, DateTime fecha)
        {
            if (fecha.Date != DateTime.MinValue)
            {
                // The day is padded to two digits, so the 5th gives '05'.
                path = path + BARRA_INVERTIDA + fecha.Day.ToString("00");
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinDia";
            }
            return path;
        }

        private static string generarPathTipo(string path, string tipo)
        {
            // IsNullOrWhiteSpace means blank types, not just null ones, fall back to
            // 'SinTipoComprobante'; the Serie, Folio, Movimiento and Estatus helpers behave the
            // same way.
            if (!string.IsNullOrWhiteSpace(tipo))
            {
                // The one-letter key becomes its name before sanitizing, so 'I' gives 'INGRESO';
                // unknown keys are used as they are.
                path = path + BARRA_INVERTIDA + nombreCarpeta(TipoComprobanteUtil.parseClaveToCadena(tipo.Trim()));
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinTipoComprobante";
            }
            return path;
        }
        private static string generarPathSerie(string path, string serie)
        {
            if (!string.IsNullOrWhiteSpace(serie))
            {
                path = path + BARRA_INVERTIDA + nombreCarpeta(serie.Trim());
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinSerie";
            }
            return path;
        }
        private static string generarPathFolio(string path, string folio)
        {
            if (!string.IsNullOrWhiteSpace(folio))
            {
                path = path + BARRA_INVERTIDA + nombreCarpeta(folio.Trim());
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinFolio";
            }
            return path;
        }
        /// <summary>
        /// Emptiness is tested before trimming, so a serie of '  ' counts as present and trims to
        /// an empty segment. Examples: serie 'A' with folio '12' gives 'A-12'; 'A' with '' gives
        /// 'A'; both empty, or either one null, gives 'SinSerie'.
        /// </summary>
        private static string generarPathSerieFolio(string path, string serie, string folio)
        {
            if (serie != null && folio != null)
            {
                if (serie.Length > 0 && folio.Length > 0)
                {
                    path = path + BARRA_INVERTIDA + nombreCarpeta(serie.Trim() + "-" + folio.Trim());
                }
                else if (serie.Length > 0 && folio.Length <= 0)
                {
                    path = path + BARRA_INVERTIDA + nombreCarpeta(serie.Trim());
                }
                else if (serie.Length <= 0 && folio.Length > 0)
                {
                    path = path + BARRA_INVERTIDA + nombreCarpeta(folio.Trim());
                }
                else
                {
                    path = path + BARRA_INVERTIDA + "SinSerie";
                }
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinSerie";
            }

            return path;
        }
        private static string generarPathMovimiento(string path, string movimiento)
        {
            if (!string.IsNullOrWhiteSpace(movimiento))
            {
                path = path + BARRA_INVERTIDA + nombreCarpeta(movimiento.Trim());
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinMovimiento";
            }
            return path;
        }
        private static string generarPathVersion(string path, string version)
        {
            if (version != null)
            {
                path = path + BARRA_INVERTIDA + nombreCarpeta(version.Trim());
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinVersion";
            }
            return path;
        }
        private static string generarPathEstatus(string path, string status)
        {
            if (!string.IsNullOrWhiteSpace(status))
            {
                path = path + BARRA_INVERTIDA + nombreCarpeta(status.Trim());
            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinEstatus";
            }
            return path;
        }

        /// <summary>
        /// Chooses the company folder by the document's direction: 'emitido' (any case, trimmed)
        /// looks up the emitter RFC, 'recibido' looks up the receiver RFC, and any other value
        /// tries the receiver first and then the emitter. A company matches when its RFC contains
        /// the given RFC as a substring, and the first match in list order wins; no list, no match
        /// or a blank match gives 'SinRFCEmpresa'.
        /// </summary>
        public static string generarRFCEmpresa(string path, IEnumerable<EmpresaModel> empresas, string movimiento, string rfcEmisor, string rfcReceptor)
        {
            string rfcEmpresa = null;
            if (empresas != null && empresas.Count() > 0)
            {
                movimiento = movimiento?.ToLower().Trim();
                if (movimiento == "emitido")
                {
                    rfcEmpresa = empresas.Where(x => x.RFC.Contains(rfcEmisor)).Select(x => x.RFC).FirstOrDefault();
                }
                else if (movimiento == "recibido")
                {
                    rfcEmpresa = empresas.Where(x => x.RFC.Contains(rfcReceptor)).Select(x => x.RFC).FirstOrDefault();
                }
                else
                {
                    if (rfcEmisor != null || rfcReceptor != null)
                    {
                        if (rfcReceptor != null)
                        {
                            rfcEmpresa = empresas.Where(x => x.RFC.Contains(rfcReceptor)).Select(x => x.RFC).FirstOrDefault();
                        }
                        if (rfcEmpresa == null && rfcEmisor != null)
                        {
                            rfcEmpresa = empresas.Where(x => x.RFC.Contains(rfcEmisor)).Select(x => x.RFC).FirstOrDefault();
                        }
                    }
                }

                if (!string.IsNullOrWhiteSpace(rfcEmpresa))
                {
                    path = path + BARRA_INVERTIDA + nombreCarpeta(rfcEmpresa.Trim());
                }
                else
                {
                    path = path + BARRA_INVERTIDA + "SinRFCEmpresa";
                }

            }
            else
            {
                path = path + BARRA_INVERTIDA + "SinRFCEmpresa";
            }

            return path;
        }
    }
}
