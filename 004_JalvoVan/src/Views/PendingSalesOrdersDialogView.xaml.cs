using System.ComponentModel;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class PendingSalesOrdersDialogView : ContentPage
    {
        /// <summary>
        /// The code-behind holds no logic; every command and value on this page comes through
        /// bindings in the XAML.
        /// </summary>
        public PendingSalesOrdersDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The device back button answers the dialog as a cancel instead of leaving it unanswered.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as PendingSalesOrdersDialogViewModel)?.OnBackButtonPressed();
            return true;
        }
    }
}
