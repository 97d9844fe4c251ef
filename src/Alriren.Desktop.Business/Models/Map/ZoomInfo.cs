/*
 * Describes a zoom by its target level, plus an optional zoom type and an optional center point.
 */
namespace Alriren.Desktop.Business.Models.Map;

using Enums;
using System.Windows;

public class ZoomInfo
{
    #region Properties

    public ZoomType? ZoomType { get; set; }

    public Point? Center { get; set; }

    public int Zoom { get; set; }

    #endregion
}
