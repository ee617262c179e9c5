using System.ComponentModel;
using JalvoVan.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    /// <summary>
    /// Floor plan dialog. The plan is drawn in landscape: while it shows, the Android activity is
    /// asked (MessagingCenter, see MainActivity) to turn to landscape, or to follow the sensor when
    /// every table also has a portrait position, and to come back to portrait when it goes.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class SalesOrderMapDrawingDialogView : ContentPage
    {
        public SalesOrderMapDrawingDialogView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if ((BindingContext as SalesOrderMapDrawingDialogViewModel)?.IsPortraitAllowed == true)
                MessagingCenter.Send(this, "allowLandScapePortrait");
            else
                MessagingCenter.Send(this, "forceLandScape");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Send(this, "preventLandScape");
        }

        /// <summary>
        /// Tells the view model the orientation, so the tables take their portrait positions.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (BindingContext is SalesOrderMapDrawingDialogViewModel viewModel && width > 0 && height > 0)
                viewModel.IsPortrait = height > width;
        }

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as SalesOrderMapDrawingDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
