/*
 * Pairs two uint values, VybraneKriteriumId and Varta, both defaulting to 0.
 */
namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public class OdpovedModel
    {
        public uint VybraneKriteriumId { get; set; }
        public uint Varta { get; set; }
    }
}
