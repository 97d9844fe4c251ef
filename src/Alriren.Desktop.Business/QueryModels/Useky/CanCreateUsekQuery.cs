/*
 * Query record carrying a longitude and latitude pair as init-only doubles.
 */
namespace Alriren.Desktop.Business.QueryModels.Useky
{
    public record CanCreateUsekQuery
    {
        public double Lon { get; init; }
        public double Lat { get; init; }
    }
}
