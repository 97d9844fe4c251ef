/*
 * Shows one image in a border kept at a 4:3 width-to-height ratio, with an Image expected as its
 * Child. Users replace or reorder images by drag and drop. Dropped files are read, validated,
 * shown and stored in ImageInfo, then ImageChangedEvent is raised. A drag from another border
 * swaps the shown sources and the ImageData and Id values, then OrderChangedEvent is raised.
 */
using Alriren.Desktop.Business.Models.Vyhodnoceni;
using Alriren.Desktop.Core;
using Alriren.Desktop.CustomControls.CustomEventArgs;
using Alriren.Desktop.Validation;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Alriren.Desktop.CustomControls
{
    public partial class ImageManagingBorder : Border
    {
        /// <summary>
        /// Binds two-way by default, and each change is passed to OnImageInfoChanged on the owning
        /// instance.
        /// </summary>
        public static readonly DependencyProperty ImageInfoProperty =
            DependencyProperty.Register(nameof(ImageInfo), typeof(ImageInfo), typeof(ImageManagingBorder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                new PropertyChangedCallback((d, e) => (d as ImageManagingBorder).OnImageInfoChanged(e))));

        public ImageInfo ImageInfo
        {
            get => (ImageInfo)GetValue(ImageInfoProperty);
            set => SetValue(ImageInfoProperty, value);
        }

        public event EventHandler<ImageChangedEventArgs> ImageChangedEvent;
        public event EventHandler OrderChangedEvent;

        public ImageManagingBorder()
        {
            AllowDrop = true;
        }
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            if (sizeInfo.HeightChanged)
            {
                // A height of 120 gives a width of 160. Setting Width changes only the width, so
                // this branch does not run again.
                Width = ActualHeight / 3 * 4;
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Borders without image data start no drag.
            if (ImageInfo.ImageData == null)
            {
                return;
            }

            DataObject dataObj = new DataObject(DataFormats.Bitmap, (Child as Image).Source);
            // The DragSource entry lets the target tell a swap between borders from other bitmap
            // drops.
            dataObj.SetData("DragSource", this);

            DragDrop.DoDragDrop(this, dataObj, DragDropEffects.Move);
        }

        protected override void OnPreviewDrop(DragEventArgs e)
        {
            base.OnPreviewDrop(e);
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null && files.Length > 0)
            {
                byte[] imageData;
                try
                {
                    // Only the first dropped file is used, and files that cannot be read are
                    // ignored.
                    imageData = File.ReadAllBytes(files[0]);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    return;
                }
                if (!ValidationHelper.IsFotoValid(imageData))
                {
                    return;
                }

                BitmapSource convertedImage = VisualHelper.ConvertBytesToBitmapSource(imageData);

                (Child as Image).Source = convertedImage;
                this.ImageInfo.ImageData = imageData;

                ImageChangedEvent?.Invoke(this, new ImageChangedEventArgs() { ChangedImage = this.ImageInfo });
            }
            else if (e.Data.GetData(DataFormats.Bitmap) is BitmapSource imgSrc)
            {
                // Bitmap drops without a DragSource border are ignored.
                if (e.Data.GetData("DragSource") is ImageManagingBorder source)
                {
                    (source.Child as Image).Source = (Child as Image).Source;
                    (Child as Image).Source = imgSrc;

                    // ImageData and Id are swapped together so each ImageInfo follows the picture
                    // it now shows. Only this target raises OrderChangedEvent.
                    var oldImageData = source.ImageInfo.ImageData;
                    var oldId = source.ImageInfo.Id;

                    source.ImageInfo.ImageData = ImageInfo.ImageData;
                    source.ImageInfo.Id = ImageInfo.Id;

                    ImageInfo.ImageData = oldImageData;
                    ImageInfo.Id = oldId;

                    OrderChangedEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
