using System.ComponentModel;
using JalvoVan.ViewModels;
using Xamarin.Forms;

namespace JalvoVan.Views
{
    [DesignTimeVisible(false)]
    public partial class SettingsDialogView : ContentPage
    {
        public SettingsDialogView()
        {
            // Loads the XAML, which also wires the SettingsDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as SettingsDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
