/*
 * Holds the look of a toolbar text entry as bindable properties: placeholder text and colour, text
 * and background colours, a requested width, and ruContent, the view shown with it. Each accessor
 * reads or writes its own BindableProperty, so values from XAML and bindings are stored and
 * change-notified by Xamarin.Forms rather than kept in fields. The ContentProperty attribute sends
 * a view nested inside the element in XAML to ruContent. The class itself draws nothing and reads
 * none of these values.
 */
using Xamarin.Forms;

namespace JalvoVan.Controls
{
    /// <summary>
    /// Text entry shown in a page's toolbar (the order page's scan/search field): a ToolbarItem
    /// with the entry's look (placeholder, colours, width) and ruContent, the view shown with it.
    /// </summary>
    [ContentProperty("ruContent")]
    public class extEntry : ToolbarItem
    {
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create("Placeholder", typeof(string), typeof(extEntry), null);
        /// <summary>
        /// Color.Default, the default of all three colour properties, leaves the platform's own
        /// colour in place until a page sets one.
        /// </summary>
        public static readonly BindableProperty PlaceholderColorProperty = BindableProperty.Create("PlaceholderColor", typeof(Color), typeof(extEntry), Color.Default);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(extEntry), Color.Default);
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create("BackgroundColor", typeof(Color), typeof(extEntry), Color.Default);
        /// <summary>
        /// In Xamarin.Forms, -1 means no width is requested, so the layout decides the size.
        /// </summary>
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create("WidthRequest", typeof(double), typeof(extEntry), -1d);
        public static readonly BindableProperty ruContentProperty = BindableProperty.Create("ruContent", typeof(View), typeof(extEntry), null);

        public string Placeholder
        {
            get { return (string)GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
        }

        public Color PlaceholderColor
        {
            get { return (Color)GetValue(PlaceholderColorProperty); }
            set { SetValue(PlaceholderColorProperty, value); }
        }

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public Color BackgroundColor
        {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        public double WidthRequest
        {
            get { return (double)GetValue(WidthRequestProperty); }
            set { SetValue(WidthRequestProperty, value); }
        }

        public View ruContent
        {
            get { return (View)GetValue(ruContentProperty); }
            set { SetValue(ruContentProperty, value); }
        }
    }
}
