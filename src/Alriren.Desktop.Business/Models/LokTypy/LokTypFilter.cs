/*
 * Filter entry for one LokTyp whose color and checked state update a bound view through Prism
 * change notification.
 */
namespace Alriren.Desktop.Business.Models.LokTypy;

using AutoMapper.Configuration.Annotations;
using Prism.Mvvm;
using System.Windows.Media;

public class LokTypFilter : BindableBase
{
    #region Private fields

    private Brush _lokTypColor = null!;
    private bool _isChecked;

    #endregion

    #region Properties

    public uint Id { get; set; }

    /// <summary>
    /// AutoMapper fills Order from the source member Poradi and Name from Nazev, because the names
    /// differ.
    /// </summary>
    [SourceMember("Poradi")]
    public uint Order { get; set; }

    [SourceMember("Nazev")]
    public string Name { get; set; } = null!;

    public Brush LokTypColor
    {
        get => _lokTypColor;
        set => SetProperty(ref _lokTypColor, value);
    }

    public bool IsChecked
    {
        get => _isChecked;
        set => SetProperty(ref _isChecked, value);
    }

    #endregion
}
