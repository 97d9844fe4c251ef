/*
 * Downloads a file's bytes by id, as the Original or the Thumbnail.
 */
using Alriren.Desktop.Business.Enums;

namespace Alriren.Desktop.Services.Interfaces
{
    public interface IDownloadService
    {
        Task<byte[]> DownloadFile(uint fileId, FileType fileType);
    }
}
