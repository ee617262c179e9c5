/*
 * Code-behind page for the closed sales orders dialog, built from its compiled XAML; the device
 * back button goes to its view model.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class ClosedSalesOrdersDialogView : ContentPage
    {
        public ClosedSalesOrdersDialogView()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as ViewModels.ClosedSalesOrdersDialogViewModel)?.OnBackButtonPressed();
            // True stops the platform's default back navigation.
            return true;
        }
    }
}
