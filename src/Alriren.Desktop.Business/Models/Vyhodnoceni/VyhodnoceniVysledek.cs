/*
 * Record with a double Spolehlivost; under record equality its Aspekty sequence compares by
 * reference, and it starts null.
 */
namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public record VyhodnoceniVysledek
    {
        public uint AnalyzaId { get; init; }

        public string AnalyzaName { get; init; } = default!;

        public double Spolehlivost { get; init; }

        public IEnumerable<AspektResult> Aspekty { get; init; } = default!;
    }
}
