/*
 * Prism pub-sub event whose subscribers receive an AddDebugTextEventArgs payload when it is
 * published.
 */
using Alriren.Desktop.Business.Events.EventArgs;
using Prism.Events;

namespace Alriren.Desktop.Events
{
    public class AddDebugTextEvent : PubSubEvent<AddDebugTextEventArgs>
    {
    }
}
