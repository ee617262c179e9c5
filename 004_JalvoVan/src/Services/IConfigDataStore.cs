/*
 * Loads the configuration object asynchronously through a single method.
 */
using Brimera.Objects;
using System.Threading.Tasks;

namespace JalvoVan.Services
{
    public interface IConfigDataStore
    {
        Task<ConfigObject> GetConfigObjectAsync();
    }
}
