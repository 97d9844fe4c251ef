/*
 * Bindable Usek summary carrying identity, stationing, flags, position, Objekt and Lokalita names,
 * LokTypInfo, the latest VyhodnoceniLast and derived display strings.
 */
using Alriren.Desktop.Business.Models.LokTypy;
using Alriren.Desktop.Business.Models.Vyhodnoceni;
using Prism.Mvvm;

namespace Alriren.Desktop.Business.Models.Useky
{
    public class UsekMedailonek : BindableBase
    {
        public uint Id { get; set; }
        public double? StaniceniOd { get; set; }
        public double? StaniceniDo { get; set; }
        public bool Oficialni { get; set; }
        public bool Dostupny { get; set; }
        public string Nazev { get; set; }
        public double Lon { get; set; }
        public double Lat { get; set; }
        public string Objekt { get; set; }
        public string Lokalita { get; set; }
        public string Popis { get; set; }
        public uint SkupinaId { get; set; }

        /// <summary>
        /// Only VyhodnoceniLast raises PropertyChanged, so assigning it after binding updates the
        /// views. All other properties, VyhodnoceniToolTipChecked included, change silently.
        /// </summary>
        private VyhodnoceniLast _vyhodnoceniLast;
        public VyhodnoceniLast VyhodnoceniLast
        {

            get => _vyhodnoceniLast;
            set => SetProperty(ref _vyhodnoceniLast, value);
        }
        public bool VyhodnoceniToolTipChecked { get; set; }

        public LokTypInfo LokTypInfo { get; set; }
        /// <summary>
        /// Formatted the same way as in UsekFullInfo: null ends show as empty text, and the
        /// coordinates round to at most five decimals.
        /// </summary>
        public string StaniceniRozsah => $"{StaniceniOd} - {StaniceniDo}";
        public string GPS => $"{Lon:#.#####}E, {Lat:#.#####}N";
    }
}
