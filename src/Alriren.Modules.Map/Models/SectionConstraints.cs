/*
 * Holds five integer limits as bindable properties. Each setter goes through SetProperty, which
 * stores the value and raises a change notification only when the new value differs, so bound
 * views refresh on real edits.
 */
using Prism.Mvvm;

namespace Alriren.Modules.Map.Models;

public class SectionConstraints : BindableBase
{
    #region Properties

    public int MaxDecimalPlaces
    {
        get => _maxDecimalPlaces;
        set => SetProperty(ref _maxDecimalPlaces, value);
    }

    public int MinHeight
    {
        get => _minHeight;
        set => SetProperty(ref _minHeight, value);
    }

    public int MinLenght
    {
        get => _minLenght;
        set => SetProperty(ref _minLenght, value);
    }

    public int MaxHeight
    {
        get => _maxHeight;
        set => SetProperty(ref _maxHeight, value);
    }


    public int MaxLenght
    {
        get => _maxLenght;
        set => SetProperty(ref _maxLenght, value);
    }

    #endregion

    #region Fields

    /// <summary>
    /// Backing fields start at zero until a caller assigns them.
    /// </summary>
    private int _maxDecimalPlaces;
    private int _minHeight;
    private int _minLenght;
    private int _maxHeight;
    private int _maxLenght;

    #endregion
}
