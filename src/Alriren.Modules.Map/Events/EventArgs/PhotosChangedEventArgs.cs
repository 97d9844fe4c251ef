/*
 * Payload for PhotosChangedEvent; it carries the photo count after the change.
 */
namespace Alriren.Modules.Map.Events.EventArgs;

public class PhotosChangedEventArgs
{
    public int PhotosCount { get; set; }
}
