/*
 * Prism pub/sub event with a ZoomType payload, visible only inside this assembly.
 */
using Alriren.Desktop.Business.Enums;
using Prism.Events;

namespace Alriren.Modules.Map.Events;

internal class ChangeZoomEvent : PubSubEvent<ZoomType>
{
}
