/*
 * Prism pub/sub event with no payload, visible only inside this assembly.
 */
using Prism.Events;

namespace Alriren.Modules.Map.Events
{
    internal class ShowHistoryEvent : PubSubEvent
    {
    }
}
