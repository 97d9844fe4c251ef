using Alriren.Desktop.Business.Models;

namespace Alriren.Desktop.Services.Interfaces
{
    /// <summary>
    /// Uživatelská nastavení uložená na tomto počítači
    /// </summary>
    public interface ISettingsService
    {
        /// <summary>
        /// Uložený obnovovací token, jinak prázdný řetězec
        /// </summary>
        string GetRefreshToken();

        /// <summary>
        /// Not stored in the settings file by SettingsService, so it starts false on every launch.
        /// </summary>
        bool IsUserLoggedIn { get; set; }

        /// <summary>
        /// True uloží aktuální obnovovací token, false jej zapomene
        /// </summary>
        bool ShouldSaveLogin { get; set; }

        /// <summary>
        /// Poslední uložený stav mapy; vyhodí výjimku, pokud žádný uložen není
        /// </summary>
        MapStateInfo GetLastMapState();

        /// <summary>
        /// Replaces any earlier saved state; GetLastMapState then returns this one.
        /// </summary>
        void SaveMapState(MapStateInfo mapStateInfo);
    }
}
