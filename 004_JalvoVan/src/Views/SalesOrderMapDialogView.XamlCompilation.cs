namespace JalvoVan.Views
{
    using System.ComponentModel;
    using Brimera.Objects;
    using JalvoVan.Models;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    using Xamarin.Essentials;
    using System.Collections.Concurrent;
    using Brimera.ApplicationObjects;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SalesOrderMapDialogView : ContentPage
    {
    }
}
