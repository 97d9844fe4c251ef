/*
 * Checkable list entry for a Skajon whose IsChecked raises change notifications for binding.
 */
namespace Alriren.Desktop.Business.Models.Map;

using Prism.Mvvm;

public class SkajonInfo : BindableBase
{
    #region Private fields

    private bool _isChecked;

    #endregion

    #region Properties

    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public bool IsChecked
    {
        get => _isChecked;
        set => SetProperty(ref _isChecked, value);
    }

    #endregion

    #region Factory methods

    /// <summary>
    /// Copies only Symbol into Name and Id, so IsChecked starts false, and a null skajon throws
    /// NullReferenceException.
    /// </summary>
    public static SkajonInfo CreateSkajonInfo(Skajon skajon)
    {
        return new SkajonInfo
        {
            Name = skajon.Symbol,
            Id = skajon.Id
        };
    }
    #endregion
}
