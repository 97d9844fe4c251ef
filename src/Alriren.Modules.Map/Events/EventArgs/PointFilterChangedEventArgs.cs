/*
 * Payload for PointFilterChangedEvent: which filter kind changed, whether its values were added or
 * removed, and which ids changed.
 */
using System.Collections.Generic;
using Alriren.Desktop.Business.Enums;

namespace Alriren.Modules.Map.Events.EventArgs;

public class PointFilterChangedEventArgs
{
    public ChangeType FilterChangeType { get; set; }

    public HashSet<uint> ChangedValues { get; set; }

    public FilterType FilterType { get; set; }
}
