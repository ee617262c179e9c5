using System.ComponentModel;
using JalvoVan.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    /// <summary>
    /// Table identifier dialog: letter keys of the sales type, digits, reset and OK.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class SalesOrdersByNameDialogView : ContentPage
    {
        public SalesOrdersByNameDialogView()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as SalesOrdersByNameDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
