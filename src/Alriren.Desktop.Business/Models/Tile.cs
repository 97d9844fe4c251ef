/*
 * Couples tile coordinates with their raw bytes; both references start null.
 */
namespace Alriren.Desktop.Business.Models
{
    public class Tile
    {
        public TileCoordinates Coordinates { get; set; } = default!;
        public byte[] Data { get; set; } = default!;
    }
}
