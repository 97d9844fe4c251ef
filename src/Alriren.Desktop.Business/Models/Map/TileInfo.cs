/*
 * A tile placed on a canvas, holding its coordinates, bindable Left and Top placement and its raw
 * byte data.
 */
namespace Alriren.Desktop.Business.Models.Map;

using Prism.Mvvm;

public class TileInfo : BindableBase, ICanvasChild
{
    #region Private fields

    private double _left;
    private double _top;

    #endregion

    #region Properties

    public TileCoordinates TileCoordinates { get; set; } = null!;

    public double Left
    {
        get => _left;
        set => SetProperty(ref _left, value);
    }

    public double Top
    {
        get => _top;
        set => SetProperty(ref _top, value);
    }

    public byte[]? Data { get; set; }

    #endregion

    #region Factory methods

    /// <summary>
    /// Builds a fresh TileCoordinates from X, Y and Z instead of reusing tile.Coordinates. Left and
    /// Top stay 0 until a caller positions the tile, and a null tile or null Coordinates throws
    /// NullReferenceException.
    /// </summary>
    public static TileInfo CreateTileInfo(Tile tile)
    {
        return new TileInfo
        {
            TileCoordinates = new TileCoordinates
            {
                X = tile.Coordinates.X, 
                Y = tile.Coordinates.Y, 
                Z = tile.Coordinates.Z
            }, 
            Data = tile.Data
        };
    }
    #endregion
}
