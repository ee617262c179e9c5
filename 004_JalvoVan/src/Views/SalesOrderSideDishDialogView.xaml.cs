/*
 * Code-behind for a compiled XAML page whose only logic gives the device back button to a
 * SalesOrderSideDishDialogViewModel binding context.
 */
using System.ComponentModel;
using JalvoVan.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class SalesOrderSideDishDialogView : ContentPage
    {
        public SalesOrderSideDishDialogView()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as SalesOrderSideDishDialogViewModel)?.OnBackButtonPressed();
            // Returning true keeps the platform from closing the page; with another binding
            // context the back press is simply swallowed.
            return true;
        }
    }
}
