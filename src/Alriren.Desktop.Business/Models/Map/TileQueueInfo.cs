/*
 * Two flags reporting whether loading of queued tiles is enabled and whether it has finished.
 */
namespace Alriren.Desktop.Business.Models.Map;

public class TileQueueInfo
{
    #region Properties

    public bool IsQueueLoadingEnabled { get; set; }

    public bool IsQueueLoadingDone { get; set; }

    #endregion
}
