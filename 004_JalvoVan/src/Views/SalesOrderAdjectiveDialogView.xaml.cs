/*
 * Code-behind for a XAML page whose only behaviour is to pass the device back button to a
 * SalesOrderAdjectiveDialogViewModel binding context.
 */
using System.ComponentModel;
using JalvoVan.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class SalesOrderAdjectiveDialogView : ContentPage
    {
        public SalesOrderAdjectiveDialogView()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as SalesOrderAdjectiveDialogViewModel)?.OnBackButtonPressed();
            // The press always counts as handled, so the page stays open unless the view model's
            // OnBackButtonPressed closes it.
            return true;
        }
    }
}
