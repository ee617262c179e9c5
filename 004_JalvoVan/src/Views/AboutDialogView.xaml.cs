/*
 * Xamarin.Forms page with no logic of its own; its content is defined in XAML.
 */
namespace JalvoVan.Views
{
	[global::System.ComponentModel.DesignTimeVisible(false)]
	public partial class AboutDialogView : global::Xamarin.Forms.ContentPage
	{
		public AboutDialogView ()
		{
			// Loads the page's controls from the companion XAML markup.
			InitializeComponent ();
		}
	}
}
