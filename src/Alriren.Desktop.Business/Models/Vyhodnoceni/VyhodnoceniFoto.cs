/*
 * Init-only record pairing FotoId with Poradi, compared by value.
 */
namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public record VyhodnoceniFoto
    {
        public uint FotoId { get; init; }

        public uint Poradi { get; init; }
    }
}
