/*
 * A nullable WPF BitmapSource sits beside the data; an unfrozen BitmapSource can only be used on
 * the thread that created it.
 */
using System.Windows.Media.Imaging;

namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public class VyhodnoceniLast
    {
        public uint Id { get; set; }
        public string Uzivatel { get; set; } = default!;
        public DateTime Datum { get; set; }
        public uint? Rsr { get; set; }
        public uint? Rc { get; set; }
        public string? Popis { get; set; }
        public BitmapSource? BitmapImage { get; set; }
    }
}
