/*
 * Downloads document content as raw bytes from the Dokument/download path. One method lets client
 * failures propagate. The debug variant catches them and reports them as a null array.
 */
using Alriren.Desktop.Core.ApiClients;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Services.Interfaces;

namespace Alriren.Desktop.Services
{
    public class DokumentyService : IDokumentyService
    {
        private readonly IAlrirenApiClient _alrirenApiClient;
        private const string _key = "Dokument";

        public DokumentyService(IAlrirenApiClient alrirenApiClient)
        {
            _alrirenApiClient = alrirenApiClient;
        }

        public async Task<byte[]> GetDocumentData(uint documentId)
        {
            return await _alrirenApiClient.GetBytesAsync(ServiceHelper.Join(_key, "download", documentId));
        }

        /// <summary>
        /// Returns the requested id alongside the data, so a null byte array can be matched to the
        /// id that produced it.
        /// </summary>
        public async Task<(byte[]?, uint)> GetDocumentDataDebug(uint documentId)
        {

            try
            {
                byte[] result = await _alrirenApiClient.GetBytesAsync(ServiceHelper.Join(_key, "download", documentId));
                return new(result, documentId);

            }
            catch
            {
                // Any exception from the download is swallowed, and the caller gets a null array
                // with the id instead of an error.
                return new(default, documentId);
            }
        }
    }
}
