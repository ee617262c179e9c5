namespace JalvoVan.Views
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class UserActionSettingsDialogView : Xamarin.Forms.ContentPage
    {
        public UserActionSettingsDialogView()
        {
            // Loads the XAML, which also wires the UserActionSettingsDialogViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers through the view model; the opener closes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as JalvoVan.ViewModels.UserActionSettingsDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
