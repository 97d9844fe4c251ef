/*
 * Only ImageData raises PropertyChanged; Id and Order change without notification.
 */
using Prism.Mvvm;

namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public class ImageInfo : BindableBase
    {
        private byte[]? _imageData;

        public uint? Id { get; set; }
        public int Order { get; set; }

        /// <summary>
        /// SetProperty compares arrays by reference, so assigning a new array with identical bytes
        /// still raises PropertyChanged.
        /// </summary>
        public byte[]? ImageData
        {
            get => _imageData;
            set => SetProperty(ref _imageData, value);
        }
    }
}
