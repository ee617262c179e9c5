namespace JalvoVan.Views
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class CashInActionSettingsDialogView : Xamarin.Forms.ContentPage
    {
        public CashInActionSettingsDialogView()
        {
            // Loads the XAML, which also wires the CashInActionSettingsDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as JalvoVan.ViewModels.CashInActionSettingsDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
