using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Acr.UserDialogs;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Brimera.Objects;
using JalvoVan.Modules;
using JalvoVan.Templates;

namespace JalvoVan.Views
{
	[DesignTimeVisible(false)]
	public partial class SalesOrderMainView : ContentPage
	{
	}
}
