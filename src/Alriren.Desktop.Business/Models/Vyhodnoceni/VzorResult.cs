/*
 * Init-only record pairing a VzorName with a double Value.
 */
namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public record VzorResult
    {
        public string VzorName { get; init; } = default!;

        public double Value { get; init; }
    }
}
