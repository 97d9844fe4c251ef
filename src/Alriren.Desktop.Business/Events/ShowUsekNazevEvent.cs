/*
 * Prism pub-sub events, each publishing its matching EventArgs payload class through the event
 * aggregator.
 */
using Alriren.Desktop.Business.Events.EventArgs;
using Prism.Events;

namespace Alriren.Desktop.Business.Events
{
    public class ShowUsekNazevEvent : PubSubEvent<ShowUsekNazevEventArgs>
    {
    }

    public class DevelopmentOptionsChangedEvent : PubSubEvent<DevelopmentOptionsChangedEventArgs>
    {
    }
}
