using Xamarin.Forms;

namespace JalvoVan.Behaviors
{
    /// <summary>
    /// Attached colour of an entry's underline; the init dialog's trigger turns it to the error
    /// colour while the server address is invalid.
    /// </summary>
    public static class LineColorBehavior
    {
        public static readonly BindableProperty LineColorProperty =
            BindableProperty.CreateAttached("LineColor", typeof(Color), typeof(LineColorBehavior), Color.Default);

        public static Color GetLineColor(BindableObject view)
        {
            return (Color)view.GetValue(LineColorProperty);
        }

        public static void SetLineColor(BindableObject view, Color value)
        {
            view.SetValue(LineColorProperty, value);
        }
    }
}
