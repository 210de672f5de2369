/*
 * Returns the PDF path it is given without reading or changing the file.
 */
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model.Configuraciones;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Image = System.Drawing.Image;

namespace PelviTec.Common.Utilerias
{
    public class CompresionPDFUtil
    {
        public static string compresionPDF(string pathPDF)
        {
            return pathPDF;
        }
    }
}
