/*
 * Issues web requests that return a deserialized TResult: GET in test, fast, long and default
 * timeout forms, POST in default and fast forms, PUT, and a DELETE with no result.
 * RefreshHttpClients refreshes the underlying clients.
 */
using System.Threading.Tasks;

namespace JalvoVan.Services.RequestProvider
{
    public interface IRequestProvider
    {
        Task<TResult> GetTestAsync<TResult>(string uri);
        Task<TResult> GetFastTimeOutAsync<TResult>(string uri);
        Task<TResult> GetLongTimeOutAsync<TResult>(string uri);
        Task<TResult> GetAsync<TResult>(string uri);
        Task<TResult> PostAsync<TResult>(string uri, object data);
        Task<TResult> PostFastTimeOutAsync<TResult>(string uri, object data);
        Task<TResult> PutAsync<TResult>(string uri, object data);
        Task DeleteAsync(string uri);

        void RefreshHttpClients();
    }
}
