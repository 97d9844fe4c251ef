/*
 * Pairs a uint Id with a sequence of points; Coords is null until assigned.
 */
namespace Alriren.Desktop.Business.Models
{
    public class SkajonPolygon
    {
        public uint Id { get; set; }
        public IEnumerable<Coordinates> Coords { get; set; } = default!;
    }
}
