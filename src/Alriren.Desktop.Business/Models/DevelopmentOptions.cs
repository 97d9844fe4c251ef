/*
 * Two boolean switches for development-time behaviour, both false unless set.
 */
namespace Alriren.Desktop.Business.Models
{
    public class DevelopmentOptions
    {
        public bool ShouldCheckSkajons { get; set; }
        public bool ShouldShowDebugWindow { get; set; }
    }
}
