using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Alriren.Desktop.Core
{
    public static class VisualHelper
    {
        /// <summary>
        /// Převede data obrázku (JPEG, PNG…) na zmrazený BitmapSource
        /// </summary>
        public static BitmapSource ConvertBytesToBitmapSource(byte[] data)
        {
            var image = new BitmapImage();
            using (var stream = new MemoryStream(data))
            {
                image.BeginInit();
                // OnLoad reads the whole stream during EndInit, so the stream can be disposed
                // right after.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
            }
            // Frozen so it can be used from threads other than the one that created it.
            image.Freeze();
            return image;
        }

        /// <summary>
        /// Převede barvu uloženou jako číslo 0xRRGGBB na štětec
        /// </summary>
        public static Brush ConvertIntToBrush(uint color)
        {
            // Bits above the low 24 are dropped; for example, 0x1E90FF gives R 30, G 144, B 255.
            var brush = new SolidColorBrush(Color.FromRgb((byte)(color >> 16), (byte)(color >> 8), (byte)color));
            brush.Freeze();
            return brush;
        }
    }
}
