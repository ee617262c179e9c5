namespace JalvoVan.Views
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class SalesOrderDetailSettingsDialogView : Xamarin.Forms.ContentPage
    {
        public SalesOrderDetailSettingsDialogView()
        {
            // Loads the XAML, which also wires the SalesOrderDetailSettingsDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as JalvoVan.ViewModels.SalesOrderDetailSettingsDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
