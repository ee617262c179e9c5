namespace JalvoVan.Views
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class ConfigPrinterServiceDialogView : Xamarin.Forms.ContentPage
    {
        public ConfigPrinterServiceDialogView()
        {
            // Loads the XAML, which also wires the ConfigPrinterServiceDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as JalvoVan.ViewModels.ConfigPrinterServiceDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
