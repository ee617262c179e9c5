namespace JalvoVan.Views
{
    using System.ComponentModel;
    using Brimera.Objects;
    using JalvoVan.Common;
    using JalvoVan.Models;
    using JalvoVan.Objects;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    using Brimera.Objects.Extensions;
    using Xamarin.Essentials;
    using System.Collections.Concurrent;
    using Brimera.ApplicationObjects;

    [DesignTimeVisible(false)]

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SalesOrderMapDialogView : ContentPage
    {
    }
}
