using System.Drawing;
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
    }
}
