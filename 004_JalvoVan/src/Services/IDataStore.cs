/*
 * Generic asynchronous store for items of T keyed by a string id; writes report success as a bool,
 * and GetItemsAsync can be asked to force a refresh.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace JalvoVan.Services
{
    public interface IDataStore<T>
    {
        Task<bool> AddItemAsync(T item);
        Task<bool> UpdateItemAsync(T item);
        Task<bool> DeleteItemAsync(string id);
        Task<T> GetItemAsync(string id);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);
    }
}
