/*
 * Pairs a KriteriumId with one VariantaId, both unsigned and 0 by default.
 */
namespace Alriren.Desktop.Business.Models
{
    public class VybraneVariantyModel
    {
        public uint KriteriumId { get; set; }
        
        public uint VariantaId { get; set; }
    }
}
