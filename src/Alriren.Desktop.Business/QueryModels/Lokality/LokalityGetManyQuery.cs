/*
 * Query record with a signed int LokTypId, unlike the uint LokTypId used by the other query
 * records.
 */
namespace Alriren.Desktop.Business.QueryModels.Lokality
{
    public record LokalityGetManyQuery
    {
        public int LokTypId { get; init; }
    }
}
