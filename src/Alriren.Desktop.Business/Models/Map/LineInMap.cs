/*
 * Describes a line position as an integer Tile plus a double Offset.
 */
namespace Alriren.Desktop.Business.Models.Map;

public class LineInMap
{
    #region Properties

    public int Tile { get; set; }

    public double Offset { get; set; }

    #endregion
}
