using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace PelviTec.Common.Utilerias
{
    public class RecortarImagenUtil
    {
        /// <summary>
        /// Stretches the image to exactly the given size without keeping its proportions. Note that
        /// the height parameter comes before the width. The caller owns the bitmap that is
        /// returned.
        /// </summary>
        public static Image redimencionarImagen(Image imagen, int new_height, int new_width)
        {
            Bitmap new_image = new Bitmap(new_width, new_height);
            using (Graphics g = Graphics.FromImage(new_image))
            {
                g.InterpolationMode = InterpolationMode.High;
                g.DrawImage(imagen, 0, 0, new_width, new_height);
            }
            return new_image;
        }
    }
}
