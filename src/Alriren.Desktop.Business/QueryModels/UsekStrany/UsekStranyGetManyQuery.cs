/*
 * Query record holding one unsigned LokTypId, set only at initialization.
 */
namespace Alriren.Desktop.Business.QueryModels.UsekStrany
{
    public record UsekStranyGetManyQuery
    {
        public uint LokTypId { get; init; }
    }
}
