namespace JalvoVan.Views
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class MapSettingsDialogView : Xamarin.Forms.ContentPage
    {
        public MapSettingsDialogView()
        {
            // Loads the XAML, which also wires the MapSettingsDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as JalvoVan.ViewModels.MapSettingsDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
