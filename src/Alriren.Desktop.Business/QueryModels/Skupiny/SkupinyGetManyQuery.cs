/*
 * Query record whose nullable Oficialni flag can be true, false or left unset.
 */
namespace Alriren.Desktop.Business.QueryModels.Skupiny
{
    public record SkupinyGetManyQuery
    {
        public bool? Oficialni { get; init; }
    }
}
