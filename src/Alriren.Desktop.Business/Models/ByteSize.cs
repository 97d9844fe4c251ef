/*
 * Pairs a numeric size with the BytePrefix unit it is expressed in.
 */
using Alriren.Desktop.Business.Enums;

namespace Alriren.Desktop.Business.Models
{
    public class ByteSize
    {
        public double Size { get; set; }
        public BytePrefix Unit { get; set; }
    }
}
