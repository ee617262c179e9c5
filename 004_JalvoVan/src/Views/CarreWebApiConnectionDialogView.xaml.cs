namespace JalvoVan.Views
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class CarreWebApiConnectionDialogView : Xamarin.Forms.ContentPage
    {
        public CarreWebApiConnectionDialogView()
        {
            // Loads the XAML, which also wires the CarreWebApiConnectionDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as JalvoVan.ViewModels.CarreWebApiConnectionDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
