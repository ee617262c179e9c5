using System.ComponentModel;
using JalvoVan.Common.Enums;
using JalvoVan.Common.Helpers;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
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
    }
}
