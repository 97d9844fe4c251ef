/*
 * Payload for ToggleSkajonEvent: whether to show or hide the given SkajonPolygon shapes.
 */
using Alriren.Desktop.Business.Models;
using System.Collections.Generic;

namespace Alriren.Modules.Map.Events.EventArgs;

public class ToggleSkajonEventArgs
{
    public bool ShouldShow { get; set; }
    public IEnumerable<SkajonPolygon> SkajonPolygons { get; set; }
}
