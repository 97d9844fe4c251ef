/*
 * Query record with the filters UsekId, Pasport, Uzamceno and UzivatelId, each of which may be
 * left null.
 */
namespace Alriren.Desktop.Business.QueryModels.Vyhodnoceni
{
    public record VyhodnoceniGetManyQuery
    {
        public uint? UsekId { get; init; }
        public bool? Pasport { get; init; }
        public int? Uzamceno { get; init; }
        public uint? UzivatelId { get; init; }
    }
}
