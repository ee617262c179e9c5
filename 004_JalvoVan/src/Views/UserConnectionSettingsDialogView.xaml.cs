namespace JalvoVan.Views
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class UserConnectionSettingsDialogView : Xamarin.Forms.ContentPage
    {
        public UserConnectionSettingsDialogView()
        {
            // Loads the XAML, which also wires the UserConnectionSettingsDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as JalvoVan.ViewModels.UserConnectionSettingsDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
