/*
 * Mutable pair linking a KriteriumId to a VariantaId.
 */
namespace Alriren.Desktop.Business.Models.RusiKriteriaVarianty
{
    public class RusiVariantuModel
    {
        public uint KriteriumId { get; set; }
        public uint VariantaId { get; set; }
    }
}
