/*
 * Integer X and Y position; the operators below shift it and never change their operands.
 */
using Alriren.Desktop.Business.Models.Map;

namespace Alriren.Desktop.Business.Models
{
    public class TilePosition
    {
        public int X { get; set; }
        public int Y { get; set; }

        /// <summary>
        /// Each operator builds a new instance from the two operands; a null operand throws
        /// NullReferenceException when its properties are read.
        /// </summary>
        public static TilePosition operator +(TilePosition a, TilePosition b)
           => new() { X = a.X + b.X, Y = a.Y + b.Y };

        /// <summary>
        /// Width adds to X and Height adds to Y: (3,4) plus Width 2, Height 1 gives (5,5), and
        /// subtracting the same size gives (1,3).
        /// </summary>
        public static TilePosition operator +(TilePosition a, SizeInTiles b)
           => new() { X = a.X + b.Width, Y = a.Y + b.Height };

        public static TilePosition operator -(TilePosition a, SizeInTiles b)
           => new() { X = a.X - b.Width, Y = a.Y - b.Height };
    }
}
