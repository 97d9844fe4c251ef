/*
 * Immutable record of Id, Nazev and Popis; instances compare by value, field by field.
 */
namespace Alriren.Desktop.Business.Models.Oblasti
{
    public record OblastTypModel
    {
        public uint Id { get; init; }
        public string Nazev { get; init; }
        public string Popis { get; init; }
    }
}
