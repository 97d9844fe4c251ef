using Alriren.Desktop.Business.Models.Vyhodnoceni;
using Alriren.Desktop.Core;
using System.Windows;
using System.Windows.Controls;

namespace Alriren.Desktop.CustomControls
{
    public partial class ImageManagingBorder
    {
        /// <summary>
        /// Nová fotografie se zobrazí v obrázku, který je potomkem rámečku
        /// </summary>
        private void OnImageInfoChanged(DependencyPropertyChangedEventArgs e) => ShowImageInfo();

        /// <summary>
        /// ImageInfo se může navázat dřív, než rámeček dostane obrázek; po inicializaci se proto zobrazí znovu
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            ShowImageInfo();
        }

        private void ShowImageInfo()
        {
            // Does nothing unless the child is an Image.
            if (Child is Image image)
            {
                var data = ImageInfo?.ImageData;
                // Null data clears the image, and bytes that are not a decodable image make the
                // conversion throw. Changing ImageData in place does not refresh this; only
                // assigning a new ImageInfo does.
                image.Source = data == null ? null : VisualHelper.ConvertBytesToBitmapSource(data);
            }
        }
    }
}
