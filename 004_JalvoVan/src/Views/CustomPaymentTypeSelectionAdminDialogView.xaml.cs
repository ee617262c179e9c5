namespace JalvoVan.Views
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class CustomPaymentTypeSelectionAdminDialogView : Xamarin.Forms.ContentPage
    {
        public CustomPaymentTypeSelectionAdminDialogView()
        {
            // Loads the XAML, which also wires the CustomPaymentTypeSelectionAdminDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as JalvoVan.ViewModels.CustomPaymentTypeSelectionAdminDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
