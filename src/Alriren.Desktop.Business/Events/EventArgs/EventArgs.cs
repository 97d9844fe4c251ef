/*
 * Payload classes for Prism events. AddDebugTextEventArgs carries no data, and ChangedOptions maps
 * string keys to bool values.
 */
namespace Alriren.Desktop.Business.Events.EventArgs
{
    public class ShowUsekNazevEventArgs
    {
        public string Usek { get; set; } = default!;
        public string Owner { get; set; } = default!;
    }

    public class DevelopmentOptionsChangedEventArgs
    {
        public IDictionary<string, bool> ChangedOptions { get; set; } = default!;
    }

    public class AddDebugTextEventArgs
    {
    }
}
