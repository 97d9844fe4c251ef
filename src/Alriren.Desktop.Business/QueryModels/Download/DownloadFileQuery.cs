/*
 * Query record carrying an integer FileType that can be set only during initialization.
 */
namespace Alriren.Desktop.Business.QueryModels.Download
{
    public record DownloadFileQuery
    {
        public int FileType { get; init; }
    }
}
