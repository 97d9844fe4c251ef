/*
 * Read model for one Usek: names and ids of its Objekt and Lokalita, its LokTypInfo, stationing,
 * flags and position, plus two derived display strings.
 */
using Alriren.Desktop.Business.Models.LokTypy;
using Alriren.Desktop.Business.Models.RusiKriteriaVarianty;

namespace Alriren.Desktop.Business.Models.Useky
{
    public class UsekFullInfo
    {
        public uint Id { get; set; }
        public string Nazev { get; set; }
        public string Popis { get; set; }
        public string Objekt { get; set; }
        public string Lokalita { get; set; }
        public uint ObjektId { get; set; }
        public uint LokalitaId { get; set; }
        public LokTypInfo LokTypInfo { get; set; }
        public double? StaniceniOd { get; set; }
        public double? StaniceniDo { get; set; }
        public bool Oficialni { get; set; }
        public bool Dostupny { get; set; }
        public uint? Rsr { get; set; }
        public uint? Rc { get; set; }
        public double Lon { get; set; }
        public double Lat { get; set; }
        public uint SkupinaId { get; set; }
        /// <summary>
        /// A null end prints as empty text, so an unset range shows as " - ".
        /// </summary>
        public string StaniceniRozsah => $"{StaniceniOd} - {StaniceniDo}";
        /// <summary>
        /// Rounds to at most five decimals and drops trailing zeros, in the current culture: Lon
        /// 14.4213789 with Lat 50.08 gives "14.42138E, 50.08N".
        /// </summary>
        public string GPS => $"{Lon:#.#####}E, {Lat:#.#####}N";
    }
}
