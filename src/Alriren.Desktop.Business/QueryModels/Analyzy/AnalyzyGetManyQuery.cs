/*
 * Immutable query record that filters by a single unsigned LokTypId value.
 */
namespace Alriren.Desktop.Business.QueryModels.Analyzy
{
    public record AnalyzyGetManyQuery
    {
        public uint LokTypId { get; init; }
    }
}
