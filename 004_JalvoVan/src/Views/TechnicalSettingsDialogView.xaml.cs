namespace JalvoVan.Views
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class TechnicalSettingsDialogView : Xamarin.Forms.ContentPage
    {
        public TechnicalSettingsDialogView()
        {
            // Loads the XAML, which also wires the TechnicalSettingsDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as JalvoVan.ViewModels.TechnicalSettingsDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
