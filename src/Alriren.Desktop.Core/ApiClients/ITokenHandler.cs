namespace Alriren.Desktop.Core.ApiClients
{
    /// <summary>
    /// Drží tokeny přihlášeného uživatele
    /// </summary>
    public interface ITokenHandler
    {
        /// <summary>
        /// Null or empty means requests go out with no Authorization header.
        /// </summary>
        string? AccessToken { get; set; }

        string? RefreshToken { get; set; }
    }
}
