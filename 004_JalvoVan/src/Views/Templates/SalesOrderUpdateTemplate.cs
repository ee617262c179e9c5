using Xamarin.Forms;

namespace JalvoVan.Views.Templates
{
    /// <summary>
    /// View carried by the order page's toolbar entry (extEntry.ruContent); the page gives it its
    /// binding context and nothing else, so it holds no content of its own.
    /// </summary>
    public class SalesOrderUpdateTemplate : ContentView
    {
    }
}
