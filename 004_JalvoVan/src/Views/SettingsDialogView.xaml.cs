using System.ComponentModel;
using Xamarin.Forms;

namespace JalvoVan.Views
{
    [DesignTimeVisible(false)]
    public partial class SettingsDialogView : ContentPage
    {
    }
}
