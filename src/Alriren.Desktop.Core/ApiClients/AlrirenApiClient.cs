/*
 * Sends JSON requests to the REST API and turns the responses into objects, bytes or nothing.
 * Every public method funnels into SendAsync, which attaches the current Bearer token and throws
 * on a non-success status, so callers only ever receive successful responses. ReadAsAsync then
 * deserializes the body with Newtonsoft and disposes the response, while methods that return no
 * data dispose it unread.
 */
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Alriren.Desktop.Core.ApiClients
{
    /// <summary>
    /// Klient REST API Alriren (adresa z konfigurace "ApiUrl"); posílá přístupový token jako Bearer
    /// </summary>
    public class AlrirenApiClient : IAlrirenApiClient
    {
        private readonly HttpClient _httpClient;
        private readonly ITokenHandler _tokenHandler;

        public AlrirenApiClient(IConfiguration configuration, ITokenHandler tokenHandler)
        {
            // Relative URLs passed to the methods resolve against this base address, which is read
            // from ApiUrl.
            _httpClient = new HttpClient { BaseAddress = new Uri(configuration["ApiUrl"]!) };
            _tokenHandler = tokenHandler;
        }

        public async Task<T> GetAsAsync<T>(string url)
        {
            return await ReadAsAsync<T>(await SendAsync(HttpMethod.Get, url, null));
        }

        public async Task<IEnumerable<T>> GetMultipleAsAsync<T>(string url)
        {
            // Reads the body as a JSON array into List<T>; for example, "[1,2]" yields two items.
            return await GetAsAsync<List<T>>(url);
        }

        public async Task PostAsync(string url, object? data)
        {
            using var response = await SendAsync(HttpMethod.Post, url, ToJson(data));
        }

        public async Task<T> PostAsAsync<T>(string url, object? data)
        {
            return await ReadAsAsync<T>(await SendAsync(HttpMethod.Post, url, ToJson(data)));
        }

        public async Task PutAsync(string url, object? data)
        {
            using var response = await SendAsync(HttpMethod.Put, url, ToJson(data));
        }

        public async Task DeleteAsync(string url)
        {
            using var response = await SendAsync(HttpMethod.Delete, url, null);
        }

        public async Task<byte[]> GetBytesAsync(string url)
        {
            using var response = await SendAsync(HttpMethod.Get, url, null);
            // The body is read before the using declaration disposes the response at the end of
            // the method.
            return await response.Content.ReadAsByteArrayAsync();
        }

        public async Task<byte[]> GetFileAsync(string url)
        {
            return await GetBytesAsync(url);
        }

        public async Task<T> PostMultiPartData<T>(string url, MultipartFormDataContent content)
        {
            return await ReadAsAsync<T>(await SendAsync(HttpMethod.Post, url, content));
        }

        private static StringContent ToJson(object? data)
        {
            // A null payload serializes to the JSON literal null.
            return new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
        }

        private static async Task<T> ReadAsAsync<T>(HttpResponseMessage response)
        {
            using (response)
            {
                return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync())!;
            }
        }

        /// <summary>
        /// Odešle požadavek; neúspěšná odpověď vyhodí HttpRequestException se StatusCode
        /// </summary>
        private async Task<HttpResponseMessage> SendAsync(HttpMethod method, string url, HttpContent? content)
        {
            using var request = new HttpRequestMessage(method, url) { Content = content };
            // The token is read on every request, so a token stored after login or refresh applies
            // to the next call; with no token the request is sent unauthenticated.
            if (!string.IsNullOrEmpty(_tokenHandler.AccessToken))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _tokenHandler.AccessToken);
            }

            var response = await _httpClient.SendAsync(request);
            if (!response.IsSuccessStatusCode)
            {
                // The response is disposed before the throw, but its status and reason still form
                // the message, e.g. "POST Uzivatele/prihlaseni: 401 Unauthorized".
                response.Dispose();
                throw new HttpRequestException($"{method} {url}: {(int)response.StatusCode} {response.ReasonPhrase}", null, response.StatusCode);
            }
            return response;
        }
    }
}
