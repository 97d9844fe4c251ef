/*
 * Associates an unsigned Id with a sequence of PolygonInfo map elements.
 */
namespace Alriren.Desktop.Business.Models.Map;

using System.Collections.Generic;

public class SkajonPolygonInfo
{
    #region Properties

    public uint Id { get; set; }

    public IEnumerable<PolygonInfo> PolygonInfo { get; set; } = null!;

    #endregion
}
