/*
 * Turns typed calls into HTTP requests and JSON text back into typed results. Each public Get,
 * Post, Put or Delete method picks one of four clients by time-out, then goes through GetAsync,
 * SendAsync or a direct delete call. The answer passes through HandleResponse, which reads the
 * body or throws, and then Deserialize, which maps the text to TResult. CreateHttpClient reads the
 * settings only when a client is made, so RefreshHttpClients must run after those settings change.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using JalvoVan.Services.Infra;
using JalvoVan.Services.Settings;
using Newtonsoft.Json;

namespace JalvoVan.Services.RequestProvider
{
    /// <summary>
    /// JSON over HTTP (Newtonsoft.Json) against the POS server. Each time-out has its own
    /// HttpClient. Every client sends Basic credentials: the web-api user when UseWebApi is set,
    /// else the mobile API account of MobConstants. RefreshHttpClients rebuilds the clients after
    /// the credentials changed. A non-success answer throws an HttpRequestException whose message
    /// is the text the server sent back.
    /// </summary>
    public class RequestProvider : IRequestProvider
    {
        /// <summary>
        /// HttpClient.Timeout covers the whole request, so an answer slower than the limit ends in
        /// a TaskCanceledException, not in the HttpRequestException of HandleResponse.
        /// </summary>
        private static readonly TimeSpan TestTimeOut = TimeSpan.FromSeconds(5);
        private static readonly TimeSpan FastTimeOut = TimeSpan.FromSeconds(10);
        private static readonly TimeSpan NormalTimeOut = TimeSpan.FromSeconds(30);
        private static readonly TimeSpan LongTimeOut = TimeSpan.FromSeconds(180);

        private readonly ISettingsService _settingsService;
        private readonly object _lock = new object();

        private HttpClient _testClient;
        private HttpClient _fastClient;
        private HttpClient _normalClient;
        private HttpClient _longClient;

        public RequestProvider(ISettingsService settingsService)
        {
            _settingsService = settingsService;
            // The clients must exist before any request method runs, because every public method
            // reads a client field directly.
            RefreshHttpClients();
        }

        public void RefreshHttpClients()
        {
            lock (_lock)
            {
                _testClient = CreateHttpClient(TestTimeOut);
                _fastClient = CreateHttpClient(FastTimeOut);
                _normalClient = CreateHttpClient(NormalTimeOut);
                _longClient = CreateHttpClient(LongTimeOut);
            }
        }

        public Task<TResult> GetTestAsync<TResult>(string uri) => GetAsync<TResult>(_testClient, uri);

        public Task<TResult> GetFastTimeOutAsync<TResult>(string uri) => GetAsync<TResult>(_fastClient, uri);

        public Task<TResult> GetLongTimeOutAsync<TResult>(string uri) => GetAsync<TResult>(_longClient, uri);

        public Task<TResult> GetAsync<TResult>(string uri) => GetAsync<TResult>(_normalClient, uri);

        public Task<TResult> PostAsync<TResult>(string uri, object data) => SendAsync<TResult>(_normalClient, HttpMethod.Post, uri, data);

        public Task<TResult> PostFastTimeOutAsync<TResult>(string uri, object data) => SendAsync<TResult>(_fastClient, HttpMethod.Post, uri, data);

        public Task<TResult> PutAsync<TResult>(string uri, object data) => SendAsync<TResult>(_normalClient, HttpMethod.Put, uri, data);

        public async Task DeleteAsync(string uri)
        {
            // No result is returned here, so the body is read only to build the error message when
            // the status is not a success.
            var response = await _normalClient.DeleteAsync(uri);
            await HandleResponse(response);
        }

        private async Task<TResult> GetAsync<TResult>(HttpClient httpClient, string uri)
        {
            var response = await httpClient.GetAsync(uri);
            var content = await HandleResponse(response);
            return Deserialize<TResult>(content);
        }

        private async Task<TResult> SendAsync<TResult>(HttpClient httpClient, HttpMethod method, string uri, object data)
        {
            // data is serialized with JsonConvert defaults and sent as UTF-8 application/json; a
            // null data is sent as the text null.
            var request = new HttpRequestMessage(method, uri)
            {
                Content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json")
            };
            var response = await httpClient.SendAsync(request);
            var content = await HandleResponse(response);
            return Deserialize<TResult>(content);
        }

        private HttpClient CreateHttpClient(TimeSpan timeOut)
        {
            // Timeout is fixed for each client, so every limit needs its own instance.
            var httpClient = new HttpClient { Timeout = timeOut };
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            string user = _settingsService.UseWebApi ? _settingsService.WebApiUser : MobConstants.Username;
            string password = _settingsService.UseWebApi ? _settingsService.WebApiPassword : MobConstants.Password;
            // Example: for user u and password p, the Base64 of the UTF-8 bytes of u:p is dTpw, so
            // the header reads Basic dTpw.
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);

            return httpClient;
        }

        private static async Task<string> HandleResponse(HttpResponseMessage response)
        {
            // A response without Content gives null, which Deserialize later turns into
            // default(TResult).
            var content = response.Content == null ? null : await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                // Example: a 404 with a blank body throws with the message 404 Not Found; any
                // non-blank body, JSON or not, becomes the message as it stands.
                var message = string.IsNullOrWhiteSpace(content)
                    ? ((int)response.StatusCode) + " " + response.ReasonPhrase
                    : content;
                throw new HttpRequestException(message);
            }
            return content;
        }

        private static TResult Deserialize<TResult>(string content)
        {
            // Null or empty text gives default(TResult): null for reference types, zero or false
            // for value types.
            if (string.IsNullOrEmpty(content))
                return default(TResult);
            // A bare text answer (not JSON-quoted) is accepted for string results.
            if (typeof(TResult) == typeof(string) && !content.TrimStart().StartsWith("\""))
                return (TResult)(object)content;
            // Example: for a string result, the body hello is returned as it is, while a quoted
            // body reaches this line and is unquoted by the JSON parser. Any other TResult needs
            // valid JSON, or DeserializeObject throws.
            return JsonConvert.DeserializeObject<TResult>(content);
        }
    }
}
