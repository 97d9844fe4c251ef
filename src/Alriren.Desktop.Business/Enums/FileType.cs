/*
 * Selects between Original and Thumbnail; Original is the default value.
 */
namespace Alriren.Desktop.Business.Enums
{
    public enum FileType
    {
        Original,
        Thumbnail
    }
}
