namespace Alriren.Desktop.Validation
{
    public static class ValidationHelper
    {
        /// <summary>
        /// Největší povolená velikost fotografie (10 MB)
        /// </summary>
        public const int MaxFotoSize = 10 * 1024 * 1024;

        /// <summary>
        /// Fotografie je JPEG (začíná značkou SOI FF D8 FF) a nepřesahuje povolenou velikost
        /// </summary>
        public static bool IsFotoValid(byte[] data)
        {
            // Only the first three bytes are checked, and the rest of the data is not parsed. The
            // size limit is 10485760 bytes.
            return data.Length >= 3 && data.Length <= MaxFotoSize
                && data[0] == 0xFF && data[1] == 0xD8 && data[2] == 0xFF;
        }
    }
}
