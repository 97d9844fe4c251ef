/*
 * Record equality compares VzoryResults by reference, so equal contents held in different
 * sequences make two instances unequal.
 */
namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public record AspektResult
    {
        public string AspektName { get; init; } = default!;

        public IEnumerable<VzorResult> VzoryResults { get; init; } = default!;
    }
}
