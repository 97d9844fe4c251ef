/*
 * Direction of one zoom step, In or Out; In is the default.
 */
namespace Alriren.Desktop.Business.Enums
{
    public enum ZoomType
    {
        In,
        Out
    }
}
