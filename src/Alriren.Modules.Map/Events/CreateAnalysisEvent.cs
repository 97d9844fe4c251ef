/*
 * Prism pub/sub event that gives its subscribers a single uint value.
 */
using Prism.Events;

namespace Alriren.Modules.Map.Events;

public class CreateAnalysisEvent : PubSubEvent<uint>
{
}
