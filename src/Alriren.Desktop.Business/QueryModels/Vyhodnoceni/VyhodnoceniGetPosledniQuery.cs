/*
 * Same nullable UsekId, Pasport and Uzamceno filters as VyhodnoceniGetManyQuery, but without
 * UzivatelId.
 */
namespace Alriren.Desktop.Business.QueryModels.Vyhodnoceni
{
    public record VyhodnoceniGetPosledniQuery
    {
        public uint? UsekId { get; init; }
        public bool? Pasport { get; init; }
        public int? Uzamceno { get; init; }
    }
}
