using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    [DesignTimeVisible(false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserActionView : ContentPage
    {
        public UserActionView()
        {
            // Loads the XAML, which also wires the UserActionViewModel binding context.
            InitializeComponent();
        }

        /// <summary>
        /// The terminal state header refreshes itself while the home page is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            HeaderStateView.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            HeaderStateView.OnDisappearing();
            base.OnDisappearing();
        }
    }
}
