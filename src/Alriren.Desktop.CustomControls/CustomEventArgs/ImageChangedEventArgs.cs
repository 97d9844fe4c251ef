/*
 * Carries the ImageInfo whose change is being reported to handlers.
 */
using Alriren.Desktop.Business.Models.Vyhodnoceni;
using System;

namespace Alriren.Desktop.CustomControls.CustomEventArgs
{
    public class ImageChangedEventArgs : EventArgs
    {
        public ImageInfo ChangedImage { get; set; }
    }
}
