/*
 * Keeps a refresh token and the last map state in one JSON file under the user's local application
 * data folder. Reads go through Load, which deserializes the whole file or starts from empty
 * Settings when the file is missing or deserializes to null. Writes go through Update, which
 * reloads the file, applies one change and rewrites the whole file. Saving one value therefore
 * keeps the other as stored.
 */
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Services.Interfaces;
using Newtonsoft.Json;

namespace Alriren.Desktop.Services
{
    /// <summary>
    /// Nastavení uložená v malém JSON souboru v lokálních datech aplikace uživatele
    /// </summary>
    public class SettingsService : ISettingsService
    {
        private class Settings
        {
            public string? RefreshToken { get; set; }
            public MapStateInfo? MapState { get; set; }
        }

        private readonly ITokenHandler _tokenHandler;
        private bool _shouldSaveLogin;

        public SettingsService(ITokenHandler tokenHandler)
        {
            _tokenHandler = tokenHandler;
        }

        public string SettingsFilePath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Alriren", "settings.json");

        public bool IsUserLoggedIn { get; set; }

        public bool ShouldSaveLogin
        {
            get => _shouldSaveLogin;
            set
            {
                _shouldSaveLogin = value;
                // Setting true stores the token the handler holds at this moment, and a later
                // refresh is written only when the property is set again. Setting false removes
                // the token, so GetRefreshToken then returns an empty string.
                Update(s => s.RefreshToken = value ? _tokenHandler.RefreshToken : null);
            }
        }

        public string GetRefreshToken() => Load().RefreshToken ?? string.Empty;

        /// <summary>
        /// Throws until SaveMapState has been called at least once.
        /// </summary>
        public MapStateInfo GetLastMapState() => Load().MapState ?? throw new InvalidOperationException("Stav mapy nebyl uložen.");

        public void SaveMapState(MapStateInfo mapStateInfo) => Update(s => s.MapState = mapStateInfo);

        private Settings Load()
        {
            return File.Exists(SettingsFilePath)
                ? JsonConvert.DeserializeObject<Settings>(File.ReadAllText(SettingsFilePath)) ?? new Settings()
                : new Settings();
        }

        private void Update(Action<Settings> change)
        {
            var settings = Load();
            change(settings);
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFilePath)!);
            File.WriteAllText(SettingsFilePath, JsonConvert.SerializeObject(settings));
        }
    }
}
