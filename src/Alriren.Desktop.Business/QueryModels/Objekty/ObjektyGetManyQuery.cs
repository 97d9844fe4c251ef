/*
 * Query record that selects items by one unsigned LokalitaId, init-only.
 */
namespace Alriren.Desktop.Business.QueryModels.Objekty
{
    public record ObjektyGetManyQuery
    {
        public uint LokalitaId { get; init; }
    }
}
