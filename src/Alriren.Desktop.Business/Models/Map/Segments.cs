namespace Alriren.Desktop.Business.Models.Map
{
    // Quadrant assigns these with "= null!", so they are classes in its namespace; nothing reads their members.
    public class HorizontalSegment
    {
    }

    public class VerticalSegment
    {
    }
}
