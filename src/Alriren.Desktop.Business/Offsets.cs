/*
 * Mutable X and Y pair of doubles, set in the constructor and changeable afterwards.
 */
namespace Alriren.Desktop.Business
{
    public class Offsets
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Offsets(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
