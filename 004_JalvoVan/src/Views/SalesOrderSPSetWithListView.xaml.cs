/*
 * Page code-behind that builds its list rows from code and hands back-button presses to its view
 * model.
 */
using Brimera.Objects;
using JalvoVan.ViewModels;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
	[DesignTimeVisible(false)]
	public partial class SalesOrderSPSetWithListView : ContentPage
	{
		public SalesOrderSPSetWithListView()
		{
            InitializeComponent();
            SetListView.ItemTemplate = new DataTemplate(LoadSetDetailTemplate);
        }

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as SalesOrderSPSetWithListViewModel)?.OnBackButtonPressed();
            // Returning true cancels default back navigation, even when no matching view model is
            // bound.
            return true;
        }
    }
}
