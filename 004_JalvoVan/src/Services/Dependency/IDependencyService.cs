/*
 * Resolves a service instance by its type, with T restricted to reference types.
 */
namespace JalvoVan.Services.Dependency
{
    public interface IDependencyService
    {
        T Get<T>() where T : class;
    }
}
