namespace JalvoVan.Views
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class PrintingSettingsDialogView : Xamarin.Forms.ContentPage
    {
        public PrintingSettingsDialogView()
        {
            // Loads the XAML, which also wires the PrintingSettingsDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as JalvoVan.ViewModels.PrintingSettingsDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
