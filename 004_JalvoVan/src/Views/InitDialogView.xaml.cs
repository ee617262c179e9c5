using System.ComponentModel;
using JalvoVan.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    /// <summary>
    /// Code-behind of CommonDialogView.xaml (x:Class InitDialogView), the init dialog.
    /// </summary>
    [DesignTimeVisible(false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InitDialogView : ContentPage
    {
        public InitDialogView()
        {
            // Loads the XAML, which also wires the InitDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as InitDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
