/*
 * Width and height counted in tiles, with division and remainder operators that work on each
 * component and return new instances.
 */
namespace Alriren.Desktop.Business.Models.Map;

public class SizeInTiles
{
    #region Properties

    public int Width { get; set; }

    public int Height { get; set; }

    #endregion

    #region Constructors

    public SizeInTiles()
    {
    }

    public SizeInTiles(int width, int height)
    {
        Width = width;
        Height = height;
    }

    #endregion

    #region Operator Overloading

    /// <summary>
    /// Integer division truncates, so 7x5 tiles divided by 2 gives 3x2, and a divisor of 0 throws
    /// DivideByZeroException.
    /// </summary>
    public static SizeInTiles operator /(SizeInTiles sizeInTiles, int divisor)
    {
        return new SizeInTiles
        {
            Width = sizeInTiles.Width / divisor,
            Height = sizeInTiles.Height / divisor
        };
    }

    /// <summary>
    /// Pairs with the division above, since 7x5 % 2 gives 1x1, the part left over.
    /// </summary>
    public static SizeInTiles operator %(SizeInTiles sizeInTiles, int modulo)
    {
        return new SizeInTiles
        {
            Width = sizeInTiles.Width % modulo,
            Height = sizeInTiles.Height % modulo
        };
    }

    #endregion
}
