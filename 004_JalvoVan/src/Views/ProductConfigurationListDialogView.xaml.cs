/*
 * Code-behind for a XAML page whose only logic sends the device back button to its
 * ProductConfigurationListDialogViewModel binding context.
 */
using System.ComponentModel;
using JalvoVan.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class ProductConfigurationListDialogView : ContentPage
    {
        public ProductConfigurationListDialogView()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as ProductConfigurationListDialogViewModel)?.OnBackButtonPressed();
            // Returning true marks the press as handled, so the platform never pops the page
            // itself; with any other binding context the press does nothing.
            return true;
        }
    }
}
