/*
 * Mutable data of six uint ids, an int Uzamceno, a DateTime Datum and a Popis string; Datum
 * defaults to DateTime.MinValue and Popis to null.
 */
namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public class VyhodnoceniPostResponse
    {
        public uint Id { get; set; }
        public uint UzivatelId { get; set; }
        public uint LokalitaId { get; set; }
        public uint ObjektId { get; set; }
        public uint UsekId { get; set; }
        public uint AnalyzaId { get; set; }
        public int Uzamceno { get; set; }
        public DateTime Datum { get; set; }
        public string Popis { get; set; } = default!;
    }
}
