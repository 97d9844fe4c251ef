namespace Alriren.Desktop.Business.Models.Map
{
    /// <summary>
    /// Vodorovná část kvadrantu mapy
    /// </summary>
    public class HorizontalSegment
    {
    }

    /// <summary>
    /// Svislá část kvadrantu mapy
    /// </summary>
    public class VerticalSegment
    {
    }
}
