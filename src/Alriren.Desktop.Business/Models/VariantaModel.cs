/*
 * Mutable data tied to a KriteriumId that also lists DokumentIds; the two strings and the id
 * sequence start null.
 */
namespace Alriren.Desktop.Business.Models
{
    public class VariantaModel
    {
        public uint KriteriumId { get; set; }
        public uint Id { get; set; }        
        /// <summary>
        /// Poradi is a byte here, limited to 0 through 255, unlike the uint Poradi in Varianta.
        /// </summary>
        public byte Poradi { get; set; }
        public uint Rsr { get; set; }
        public int? MinHod { get; set; }
        public int? MaxHod { get; set; }
        public string Odpoved { get; set; } = default!;
        public string Popis { get; set; } = default!;

        public IEnumerable<uint> DokumentIds { get; set; } = default!;
    }
}
