/*
 * Two kinds of change, Add or Remove; Add is the default value.
 */
namespace Alriren.Desktop.Business.Enums
{
    public enum ChangeType
    {
        Add,
        Remove
    }
}
