/*
 * Declares a Xamarin.Forms content page whose constructor loads its compiled XAML layout.
 */
using Brimera.Objects;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
	public partial class PendingSalesOrdersDialogView : ContentPage
	{
		public PendingSalesOrdersDialogView()
		{
			// Builds the XAML-declared elements, so any named element stays null until this call
			// runs.
			InitializeComponent ();
		}
	}
}
