namespace JalvoVan.Views
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class OrderTouchesAdminDialogView : Xamarin.Forms.ContentPage
    {
        public OrderTouchesAdminDialogView()
        {
            // Loads the XAML, which also wires the OrderTouchesAdminDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as JalvoVan.ViewModels.OrderTouchesAdminDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
