namespace JalvoVan.Services.Dependency
{
    /// <summary>
    /// IDependencyService over Xamarin.Forms.DependencyService: the platform services (payment,
    /// printer, notifications) registered by the Android head.
    /// </summary>
    public class FormsDependencyService : IDependencyService
    {
        public T Get<T>() where T : class
        {
            return Xamarin.Forms.DependencyService.Get<T>();
        }
    }
}
