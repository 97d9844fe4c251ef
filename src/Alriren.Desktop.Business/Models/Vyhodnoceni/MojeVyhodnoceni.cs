/*
 * Bindable data whose Uzamceno setter notifies through Prism SetProperty and which defines its own
 * value equality over five of its members.
 */
using Alriren.Desktop.Business.Enums;
using Prism.Mvvm;

namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public class MojeVyhodnoceni : BindableBase
    {
        private Uzamceno _uzamceno;

        public uint Id { get; set; }
        public DateTime Datum { get; set; }
        public uint? Rsr { get; set; }
        public string? Popis { get; set; }
        public Uzamceno Uzamceno
        {
            get => _uzamceno;
            set => SetProperty(ref _uzamceno, value);
        }

        public uint AnalyzaId { get; set; }
        public string AnalyzaName { get; set; } = default!;
        public bool Vylucuje { get; set; }
        public bool Preskakuje { get; set; }

        /// <summary>
        /// Equality covers Id, Datum, Rsr, Popis and Uzamceno but ignores AnalyzaId, AnalyzaName,
        /// Vylucuje and Preskakuje; a null argument or one of another type gives false.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if(obj is not MojeVyhodnoceni m) return false;

            return Id == m.Id &&
                Datum == m.Datum &&
                Rsr == m.Rsr &&
                Popis == m.Popis &&
                Uzamceno == m.Uzamceno;
        }

        /// <summary>
        /// Hashing only Id stays consistent with Equals, because objects that compare equal always
        /// share the same Id.
        /// </summary>
        public override int GetHashCode() => Id.GetHashCode();
    }
}
