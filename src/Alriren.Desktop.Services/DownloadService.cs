/*
 * Downloads one file by id through the client's GetFileAsync, passing the file type as a query
 * parameter built by ServiceHelper.CreateQuery.
 */
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Business.Enums;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Business.QueryModels.Download;

namespace Alriren.Desktop.Services
{
    public class DownloadService : IDownloadService
    {
        private readonly IAlrirenApiClient _alrirenApiClient;
        private const string _key = "download";

        public DownloadService(IAlrirenApiClient alrirenApiClient)
        {
            _alrirenApiClient = alrirenApiClient;
        }

        public async Task<byte[]> DownloadFile(uint fileId, FileType fileType)
        {
            // The enum is cast to int, so the query carries the numeric value of FileType rather
            // than its name.
            string query = ServiceHelper.CreateQuery(new DownloadFileQuery()
            {
                FileType = (int)fileType
            });

            // Segments are joined as download, fileId, then the query string.
            return await _alrirenApiClient.GetFileAsync(ServiceHelper.Join(_key, fileId, query));
        }
    }
}
