/*
 * Latitude and longitude pair that Newtonsoft serializes under the short JSON keys "Lat" and
 * "Lon".
 */
using Newtonsoft.Json;

namespace Alriren.Desktop.Business.Models
{
    public class Coordinates
    {
        [JsonProperty("Lat")]
        public double Latitude { get; set; }

        [JsonProperty("Lon")]
        public double Longitude { get; set; }

        /// <summary>
        /// Parameterless constructor leaves both values at zero and can be used by deserializers.
        /// </summary>
        public Coordinates()
        {
        }

        public Coordinates(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
    }
}
