/*
 * Mutable pair of KriteriumId and VariantaId, with the same shape as RusiVariantuModel.
 */
namespace Alriren.Desktop.Business.Models.UsekVarianty
{
    public class PostUsekVarianta
    {
        public uint KriteriumId { get; set; }
        public uint VariantaId { get; set; }
    }
}
