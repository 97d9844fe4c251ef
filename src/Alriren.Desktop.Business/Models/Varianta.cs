/*
 * Mutable data of four uint fields, nullable int Minhod and Maxhod that allow both negatives and
 * absence, and two strings that start null.
 */
namespace Alriren.Desktop.Business.Models
{
    public class Varianta
    {
        public uint Id { get; set; }
        public uint Aktivni { get; set; }
        public uint Poradi { get; set; }
        public uint Rsr { get; set; }
        public int? Minhod { get; set; }
        public int? Maxhod { get; set; }
        public string Odpoved { get; set; } = default!;
        public string Popis { get; set; } = default!;
    }
}
