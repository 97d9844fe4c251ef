/*
 * Init-only record whose equality compares Id and all four strings by value; each string stays
 * null unless set at creation.
 */
namespace Alriren.Desktop.Business.Models.Dokumenty
{
    public record DokumentTyp
    {
        public byte Id { get; init; }

        public string Zkratka { get; init; } = default!;

        public string Pripona { get; init; } = default!;

        public string Content { get; init; } = default!;

        public string Nazev { get; init; } = default!;
    }
}
