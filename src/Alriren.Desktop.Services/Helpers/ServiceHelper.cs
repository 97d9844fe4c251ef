using System.Globalization;
using System.Text;

namespace Alriren.Desktop.Services.Helpers
{
    /// <summary>
    /// Builds relative API paths and query strings for the service classes.
    /// </summary>
    public static class ServiceHelper
    {
        /// <summary>
        /// Invariant culture formats numbers with a dot, e.g. 49.5 rather than 49,5, whatever the
        /// user's locale.
        /// </summary>
        private static readonly CultureInfo _cultureInfo = CultureInfo.InvariantCulture;

        /// <summary>
        /// Spoji retezce do jednoho retezce s oddelovacem /
        /// </summary>
        /// <param name="values">Hodnoty, ktere se budou spojovat</param>
        /// <returns>Spojene hodnoty a oddelovac</returns>
        public static string Join(params object[] values) => string.Join("/", values);

        /// <summary>
        /// Jednoduchy mapovač QueryModelu
        /// </summary>
        /// <param name="queryObject">Objekt, ktery se premapuje do query stringu</param>
        /// <returns>Mapovany query objekt</returns>
        public static string CreateQuery(object queryObject)
        {
            StringBuilder sb = new StringBuilder("?");

            foreach (var prop in queryObject.GetType().GetProperties())
            {
                // Null values are left out, so unset nullable filters send nothing.
                var value = prop.GetValue(queryObject);
                // An array repeats the key once per element, e.g. Ids = [1, 2] gives Ids=1&Ids=2&.
                if (value is Array items)
                {
                    foreach (var item in items) sb.AppendFormat(_cultureInfo, "{0}={1}&", prop.Name, item);
                }
                else if (value != null)
                {
                    sb.AppendFormat(_cultureInfo, "{0}={1}&", prop.Name, value);
                }
            }

            // Drops the trailing '&'. With no non-null value it drops the '?' instead, leaving an
            // empty string.
            sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }
    }
}
