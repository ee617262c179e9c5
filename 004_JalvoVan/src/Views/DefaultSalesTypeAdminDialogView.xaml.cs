namespace JalvoVan.Views
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class DefaultSalesTypeAdminDialogView : Xamarin.Forms.ContentPage
    {
        public DefaultSalesTypeAdminDialogView()
        {
            // Loads the XAML, which also wires the DefaultSalesTypeAdminDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as JalvoVan.ViewModels.DefaultSalesTypeAdminDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
