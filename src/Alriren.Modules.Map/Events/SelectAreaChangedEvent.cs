/*
 * Prism pub/sub event that gives its subscribers a single bool value.
 */
using Prism.Events;

namespace Alriren.Modules.Map.Events;

public class SelectAreaChangedEvent : PubSubEvent<bool>
{
}
