/*
 * Looks up Skajon records on the API by a map coordinate, lists all of them, and fetches the
 * polygons of one. The coordinate lookups build their query string by hand rather than through
 * ServiceHelper. A testing variant wraps the lookup result with offsets and a tile position, and
 * turns any failure into a placeholder name.
 */
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Business;
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Services.Interfaces;
using System.Globalization;

namespace Alriren.Desktop.Services
{
    public class SkajonyService : ISkajonyService
    {
        private readonly IAlrirenApiClient _alrirenApiClient;
        private const string _key = "skajony";

        public SkajonyService(IAlrirenApiClient alrirenApiClient)
        {
            _alrirenApiClient = alrirenApiClient;
        }

        public async Task<Skajon> GetSkajonOnPoint(double lon, double lat)
        {
            // The en-US culture forces a period as the decimal separator whatever the machine's
            // locale, e.g. 14.42 rather than 14,42 under a culture that uses commas.
            string longitude = lon.ToString(CultureInfo.GetCultureInfo("en-US"));
            string latitude = lat.ToString(CultureInfo.GetCultureInfo("en-US"));

            // Built by concatenation, so the parameter names lon and lat and their order are fixed
            // here.
            string query = "?lon=" + longitude + "&lat=" + latitude;

            return await _alrirenApiClient.GetAsAsync<Skajon>(ServiceHelper.Join(_key, query));
        }

        public async Task<SkajonTestPointInfo> GetSkajonOnPointTesting(double lon, double lat, Offsets offsets, TilePosition tilePosition)
        {
            string longitude = lon.ToString(CultureInfo.GetCultureInfo("en-US"));
            string latitude = lat.ToString(CultureInfo.GetCultureInfo("en-US"));

            string query = "?lon=" + longitude + "&lat=" + latitude;
            // Starts as null so that a failed lookup leaves a value the result can test.
            Skajon? skajon = null;

            try
            {
                // Any exception thrown here is caught below and ignored, leaving skajon null.
                skajon = await _alrirenApiClient.GetAsAsync<Skajon>(ServiceHelper.Join(_key, query));
            }
            catch(Exception)
            {

            }

            // Offsets and tile position are copied through unchanged. The name is XX when the
            // lookup failed or returned null, otherwise the Skajon's Symbol.
            return new SkajonTestPointInfo()
            {
                OffsetX = offsets.X,
                OffsetY = offsets.Y,
                TilePosition = tilePosition,
                Name = skajon == null ? "XX" : skajon.Symbol
            };        
        }

        public async Task<IEnumerable<Skajon>> GetSkajons()
        {
            // The "vse" segment after the key selects the full list.
            return await _alrirenApiClient.GetAsAsync<IEnumerable<Skajon>>(ServiceHelper.Join(_key, "vse"));
        }

        public async Task<IEnumerable<SkajonPolygon>> GetSkajonPolygons(int skajonId)
        {
            // The path is skajony, then the id, then polygons, giving the polygons of one Skajon.
            return await _alrirenApiClient.GetAsAsync<IEnumerable<SkajonPolygon>>(ServiceHelper.Join(_key, skajonId, "polygons"));
        }
    }
}
