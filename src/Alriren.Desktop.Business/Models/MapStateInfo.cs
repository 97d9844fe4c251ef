/*
 * Holds a map center and a zoom level; CenterCoordinates starts null and Zoom starts at 0.
 */
namespace Alriren.Desktop.Business.Models
{
    public class MapStateInfo
    {
        public Coordinates CenterCoordinates { get; set; } = default!;
        public int Zoom { get; set; }
    }
}
