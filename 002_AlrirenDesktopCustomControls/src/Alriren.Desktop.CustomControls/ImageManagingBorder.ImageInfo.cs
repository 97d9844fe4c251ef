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
        private void OnImageInfoChanged(DependencyPropertyChangedEventArgs e)
        {
            if (Child is Image image)
            {
                var data = (e.NewValue as ImageInfo)?.ImageData;
                image.Source = data == null ? null : VisualHelper.ConvertBytesToBitmapSource(data);
            }
        }
    }
}
