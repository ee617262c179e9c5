/*
 * Code-behind for a compiled XAML page that passes the device back button to its
 * ProductListDialogViewModel, if that is the binding context.
 */
using System.ComponentModel;
using JalvoVan.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class ProductListDialogView : ContentPage
    {
        public ProductListDialogView()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as ProductListDialogViewModel)?.OnBackButtonPressed();
            // True stops the default back navigation, so closing the page is left to whatever the
            // view model does.
            return true;
        }
    }
}
