/*
 * Map element type for polygons that adds nothing to the members of MapElement.
 */
namespace Alriren.Desktop.Business.Models.Map;

public class PolygonInfo : MapElement
{    
    
}
