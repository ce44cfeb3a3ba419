using System.Drawing;
using System.Drawing.Imaging;

namespace DllImageUtil
{
    public class ImageUtil
    {
        /// <summary>
        /// Saves bmp to fileName as a JPEG image.
        /// </summary>
        public static void saveBmp(string fileName, Bitmap bmp)
        {
            bmp.Save(fileName, ImageFormat.Jpeg);
        }

        /// <summary>
        /// Draws img as the tile at column x, row y of a grid on bmp, through graphics, which draws
        /// on bmp. The grid starts offset pixels from the top left corner, each tile is size pixels
        /// square, and tiles stand gap pixels apart. With drawBorder, a black frame is drawn round
        /// the tile.
        /// </summary>
        public static void drawImage(int offset, int size, int gap, Graphics graphics, Bitmap bmp, Bitmap img, int x, int y, bool drawBorder)
        {
            int left = offset + x * (size + gap);
            int top = offset + y * (size + gap);
            graphics.DrawImage(img, left, top, size, size);
            if (drawBorder)
            {
                graphics.DrawRectangle(Pens.Black, left, top, size - 1, size - 1);
            }
        }
    }
}
