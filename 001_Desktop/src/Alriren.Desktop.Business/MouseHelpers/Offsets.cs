namespace Alriren.Desktop.Business
{
    public struct Offsets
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
