/*
 * Init-only record of two uint ids and a Popis string, compared by value as a record.
 */
namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public record PostVyhodnoceni
    {
        public uint AnalyzaId { get; init; }

        public uint UsekId { get; init; }

        public string Popis { get; init; } = default!;
    }
}
