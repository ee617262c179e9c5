namespace JalvoVan.Views
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class ConfigPaymentServiceDialogView : Xamarin.Forms.ContentPage
    {
        public ConfigPaymentServiceDialogView()
        {
            // Loads the XAML, which also wires the ConfigPaymentServiceDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as JalvoVan.ViewModels.ConfigPaymentServiceDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
