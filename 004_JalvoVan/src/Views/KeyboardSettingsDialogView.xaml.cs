namespace JalvoVan.Views
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class KeyboardSettingsDialogView : Xamarin.Forms.ContentPage
    {
        public KeyboardSettingsDialogView()
        {
            // Loads the XAML, which also wires the KeyboardSettingsDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as JalvoVan.ViewModels.KeyboardSettingsDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
