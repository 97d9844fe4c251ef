/*
 * Flat mutable Usek model with stationing, flags, position, Objekt, Lokalita and LokTyp names and
 * ids, Barva and SkupinaId; CanCreateUsekModel carries these in UsekyVOkoli. Unlike UsekFullInfo
 * and UsekMedailonek, it defines no derived StaniceniRozsah or GPS string.
 */
namespace Alriren.Desktop.Business.Models.Useky
{
    public class UsekModel
    {
        public uint Id { get; set; }
        public double? StaniceniOd { get; set; }
        public double? StaniceniDo { get; set; }
        public bool Oficialni { get; set; }
        public bool Dostupny { get; set; }
        public string Popis { get; set; }
        public uint? Rsr { get; set; }
        public uint? Rc { get; set; }
        public string Nazev { get; set; }
        public double Lon { get; set; }
        public double Lat { get; set; }
        public string Objekt { get; set; }
        public string Lokalita { get; set; }
        public uint LokTypId { get; set; }
        public string LokTypNazev { get; set; }
        public uint ObjektId { get; set; }
        public uint LokalitaId { get; set; }
        public uint Barva { get; set; }
        public uint SkupinaId { get; set; }
    }
}
