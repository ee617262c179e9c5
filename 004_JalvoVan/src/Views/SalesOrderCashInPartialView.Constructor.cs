using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    [DesignTimeVisible(false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SalesOrderCashInPartialView : ContentPage
    {
        public SalesOrderCashInPartialView()
        {
            InitializeComponent();
            // Called after InitializeComponent, so the XAML content already exists.
            BuildLayout();
        }
    }
}
