using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;

namespace JaldaVex.Utility.FeedbackZone
{
    /// <summary>Converts data presentation into view.</summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    public static class ImageConverter
    {
        /// <summary>
        /// Converts the icon to BitmapImage.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>A BitmapImage</returns>
        public static object ConvertIconToBitmapImage(object value)
        {
            // Any value that is not an Icon, including null, returns null. The result is typed as
            // object, so callers must cast it.
            BitmapImage bitmap = null;
            MemoryStream outStream = null;

            Icon img = value as Icon;

            if (img != null)
            {
                Bitmap bmp = img.ToBitmap();
                using (outStream = new MemoryStream())
                {
                    // The icon is re-encoded as PNG because BitmapImage decodes from an encoded
                    // stream, not from a GDI+ bitmap.
                    bmp.Save(outStream, ImageFormat.Png);
                    bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    // OnLoad makes EndInit decode the whole stream at once, so the image stays
                    // usable after the using block disposes the stream.
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    // Save leaves the position at the end of the data, so without this rewind the
                    // decoder would read nothing.
                    outStream.Seek(0, SeekOrigin.Begin);
                    bitmap.StreamSource = outStream;
                    bitmap.EndInit();
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Converts the PNG to BitmapImage.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>A BitmapImage</returns>
        public static object ConvertPngToBitmapImage(object value)
        {
            // This takes an Image (a PNG loads as a Bitmap) and runs the same steps as
            // ConvertIconToBitmapImage. Any other value, including null, yields null.
            BitmapImage bitmap = null;
            MemoryStream outStream = null;

            Image img = value as Image;

            if (img != null)
            {
                Bitmap bmp = new Bitmap(img);
                using (outStream = new MemoryStream())
                {
                    bmp.Save(outStream, ImageFormat.Png);
                    bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    outStream.Seek(0, SeekOrigin.Begin);
                    bitmap.StreamSource = outStream;
                    bitmap.EndInit();
                }
            }

            return bitmap;
        }
    }
}
