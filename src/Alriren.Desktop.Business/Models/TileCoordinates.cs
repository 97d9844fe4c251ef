namespace Alriren.Desktop.Business.Models
{
    public class TileCoordinates
    {
        // Zoom
        public int Z { get; set; }
        // Index sloupce
        public int X { get; set; }

        // Index radku
        public int Y { get; set; }

        public override string ToString()
        {
            // The order is X_Y_Z, e.g. X=3, Y=5, Z=2 gives "3_5_2".
            return $"{X}_{Y}_{Z}";
        }

        public string ToPathXY()
        {
            return $"{X}\\{Y}";
        }

        public string ToPathAll()
        {
            // Zoom comes last, e.g. 3\5\2; ToPathXY leaves zoom out.
            return $"{X}\\{Y}\\{Z}";
        }

        public override bool Equals(object? obj)
        {
            // If parameter is null return false.
            if (obj == null) return false;

            // If parameter cannot be cast to TileCoordinates return false.
            var p = obj as TileCoordinates;
            if (p == null) return false;

            if (ReferenceEquals(this, obj)) return true;

            // Return true if the fields match:
            return (p.X == X) && (p.Y == Y) && (p.Z == Z);
        }

        public override int GetHashCode()
        {
            // Equal tiles give equal products, which keeps this consistent with Equals, e.g. 2*3*4
            // = 24.
            return X * Y * Z;
        }
    }
}
