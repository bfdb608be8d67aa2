using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace DradeVik.Tplus.Utils
{
    /// <summary>
    /// Image helpers.
    /// </summary>
    public static class GraphicsUtils
    {
        /// <summary>
        /// The image as PNG bytes, e.g. for a varbinary icon column; null gives null.
        /// </summary>
        public static byte[] ImageToBytes(Image image)
        {
            if (image == null) return null;
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// A copy of the bitmap scaled to the given height; the width keeps the aspect ratio.
        /// </summary>
        public static Bitmap ResizeBitmap(Bitmap bitmap, int height)
        {
            int width = (int)System.Math.Round((double)bitmap.Width * height / bitmap.Height);
            var result = new Bitmap(System.Math.Max(width, 1), height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(bitmap, 0, 0, result.Width, result.Height);
            }
            return result;
        }
    }
}
