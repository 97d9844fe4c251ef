namespace Alriren.Desktop.Business.Models.Map
{
    /// <summary>
    /// Pozice v mapě: dlaždice a posun v ní (v pixelech)
    /// </summary>
    public interface IInsideMap
    {
        TilePosition TilePosition { get; }

        Offsets Offsets { get; }
    }

    /// <summary>
    /// Prvek umístěný na dlaždici
    /// </summary>
    public interface IInsideTile
    {
    }

    /// <summary>
    /// Prvek umístěný na plátně mapy
    /// </summary>
    public interface ICanvasChild
    {
        /// <summary>
        /// Both coordinates are writable, so placement can be changed from outside.
        /// </summary>
        double Left { get; set; }

        double Top { get; set; }
    }
}
