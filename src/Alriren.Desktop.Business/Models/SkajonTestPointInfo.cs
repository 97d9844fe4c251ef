/*
 * Point data for binding: only Left and Top raise PropertyChanged through Prism SetProperty, so a
 * view bound to them updates on each change, while TilePosition, the offsets and Name change
 * without any notification.
 */
using Prism.Mvvm;

namespace Alriren.Desktop.Business.Models
{
    public class SkajonTestPointInfo : BindableBase
    {
        private double _left;
        private double _top;

        public TilePosition TilePosition { get; set; } = default!;

        public double OffsetX { get; set; }

        public double OffsetY { get; set; }

        public string Name { get; set; } = default!;

        public double Left
        {
            get => _left;
            set => SetProperty(ref _left, value);
        }

        public double Top
        {
            get => _top;
            set => SetProperty(ref _top, value);
        }
    }
}
