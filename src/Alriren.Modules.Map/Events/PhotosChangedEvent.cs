/*
 * Prism pub/sub event that gives its subscribers a PhotosChangedEventArgs payload.
 */
using Alriren.Modules.Map.Events.EventArgs;
using Prism.Events;

namespace Alriren.Modules.Map.Events;

public class PhotosChangedEvent : PubSubEvent<PhotosChangedEventArgs> { }
