/*
 * Code-behind for a XAML page that lets a SalesOrderCompoViewModel binding context handle the
 * device back button.
 */
using System.ComponentModel;
using JalvoVan.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class SalesOrderCompoView : ContentPage
    {
        public SalesOrderCompoView()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as SalesOrderCompoViewModel)?.OnBackButtonPressed();
            // True suppresses the default pop; the view model decides whether and how the page
            // closes.
            return true;
        }
    }
}
