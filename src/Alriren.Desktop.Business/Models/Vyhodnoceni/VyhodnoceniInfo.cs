/*
 * Mutable data with three uint ids, an optional Popis and two flags, Vylucuje and Preskakuje,
 * which default to false.
 */
namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public class VyhodnoceniInfo
    {
        public uint Id { get; set; }
        public uint UsekId { get; set; }
        public uint AnalyzaId { get; set; }
        public string? Popis { get; set; }
        public bool Vylucuje { get; set; }
        public bool Preskakuje { get; set; }
    }
}
