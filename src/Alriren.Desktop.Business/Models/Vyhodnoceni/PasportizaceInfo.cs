/*
 * Data with a nested UzivatelModel that starts null, optional Rsr, Rc and Popis, and Uzamceno held
 * as the enum rather than as an int.
 */
using Alriren.Desktop.Business.Enums;
using Alriren.Desktop.Business.Models.Uzivatele;

namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public class PasportizaceInfo
    {
        public uint Id { get; set; }
        public UzivatelModel Uzivatel { get; set; } = default!;
        public DateTime Datum { get; set; }
        public uint? Rsr { get; set; }
        public uint? Rc { get; set; }
        public string? Popis { get; set; }
        public Uzamceno Uzamceno { get; set; }
    }
}
