/*
 * Moves images between WPF BitmapImage, GDI+ Bitmap and OLE picture objects: Save writes a
 * BitmapImage to disk as PNG, ToBitmapImage round-trips a Bitmap through an in-memory PNG, and
 * Convert turns an IDispatch picture into a System.Drawing.Image.
 */
using System.IO;
using System;
using System.Drawing;
using System.Windows.Media.Imaging;

/// <summary>
/// This manages the bitmap casting of our attributes done as IDispatch in the AddIN and readable as Interfaces.
/// </summary>
namespace PLM_CAD.Core.Helpers
{
    using System;
    using System.IO;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public static class PictureExtension
    {
        public static void Save(this BitmapImage image, string filePath)
        {
            BitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(image));

            // FileMode.Create replaces any existing file at filePath.
            using (var fileStream = new FileStream(filePath, FileMode.Create))
            {
                encoder.Save(fileStream);
            }
        }
    }

    /// <summary>
    /// Deriving from AxHost gives access to its protected static GetPictureFromIPicture; the base
    /// constructor requires a class id string.
    /// </summary>
    public class PictureHelper : System.Windows.Forms.AxHost
    {
        public PictureHelper() : base("56174C86-1546-4778-8EE6-B6AC606875E7") { }

        public static BitmapImage ToBitmapImage(Bitmap bitmap)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                memory.Position = 0;
                BitmapImage bitmapimage = new BitmapImage();
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = memory;
                // OnLoad decodes the whole stream during EndInit, so the image stays usable after
                // the using block disposes the stream; Freeze then lets it be used across threads.
                bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();
                bitmapimage.Freeze();

                return bitmapimage;
            }
        }

        public static System.Drawing.Image Convert(object objIDispImage)
        {
            Image img = GetPictureFromIPicture(objIDispImage);
            return img;
        }

    }
}
