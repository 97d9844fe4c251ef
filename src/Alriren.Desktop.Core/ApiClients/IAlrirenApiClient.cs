/*
 * Contract for the REST calls the clients rely on: typed JSON reads and writes, deletes, raw byte
 * downloads, and multipart uploads whose response is deserialized into T.
 */
using System.Net.Http;

namespace Alriren.Desktop.Core.ApiClients
{
    /// <summary>
    /// Klient REST API Alriren; neúspěšná odpověď vyhodí HttpRequestException se StatusCode
    /// </summary>
    public interface IAlrirenApiClient
    {
        Task<T> GetAsAsync<T>(string url);

        Task<IEnumerable<T>> GetMultipleAsAsync<T>(string url);

        Task PostAsync(string url, object? data);

        Task<T> PostAsAsync<T>(string url, object? data);

        Task PutAsync(string url, object? data);

        Task DeleteAsync(string url);

        Task<byte[]> GetBytesAsync(string url);

        Task<byte[]> GetFileAsync(string url);

        Task<T> PostMultiPartData<T>(string url, MultipartFormDataContent content);
    }
}
