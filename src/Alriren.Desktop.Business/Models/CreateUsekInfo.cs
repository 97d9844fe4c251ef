/*
 * Bundles optional coordinates with a LokTypId value for a single request.
 */
namespace Alriren.Desktop.Business.Models
{
    public class CreateUsekInfo
    {
        public Coordinates? Coordinates { get; set; }
        public uint LokTypId { get; set; }
    }
}
