/*
 * A reusable footer built in code. Three bindable properties feed a bold title label, a subtitle
 * label and a 64-by-64 image through bindings whose source is the view itself, and a fourth
 * property decides where the image sits. Arrange rebuilds the outer stack from the same two
 * pieces, the image and the text stack, once in the constructor and again on every change of the
 * position property.
 */
using Xamarin.Forms;

namespace JalvoVan.Views.Templates
{
    /// <summary>
    /// Footer with a title, a subtitle and an icon; FooterImageSourceOrientation puts the icon
    /// above (Top), below (Bottom), left or right of the texts.
    /// </summary>
    public class FooterView : ContentView
    {
        public static readonly BindableProperty FooterTitleProperty = BindableProperty.Create("FooterTitle", typeof(string), typeof(FooterView), null);
        public static readonly BindableProperty FooterSubTitleProperty = BindableProperty.Create("FooterSubTitle", typeof(string), typeof(FooterView), null);
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create("IconImageSource", typeof(ImageSource), typeof(FooterView), null);
        /// <summary>
        /// The default is Top, and the propertyChanged callback lays the footer out again whenever
        /// the position changes. The default value raises no change, so the constructor calls
        /// Arrange itself.
        /// </summary>
        public static readonly BindableProperty FooterImageSourceOrientationProperty = BindableProperty.Create("FooterImageSourceOrientation",
            typeof(Button.ButtonContentLayout.ImagePosition), typeof(FooterView), Button.ButtonContentLayout.ImagePosition.Top,
            propertyChanged: (bindable, oldValue, newValue) => ((FooterView)bindable).Arrange());

        /// <summary>
        /// Only this outer stack is refilled; the text stack and the image are created once and
        /// only change order, so their bindings survive each Arrange.
        /// </summary>
        readonly StackLayout _Layout = new StackLayout { Padding = new Thickness(8), HorizontalOptions = LayoutOptions.Center };
        readonly StackLayout _Texts = new StackLayout { Spacing = 2, VerticalOptions = LayoutOptions.Center };
        readonly Image _Icon = new Image { HeightRequest = 64, WidthRequest = 64, HorizontalOptions = LayoutOptions.Center };

        public FooterView()
        {
            var title = new Label { FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center };
            // A binding with source: this reads the footer's own properties and does not depend on
            // the BindingContext the footer inherits.
            title.SetBinding(Label.TextProperty, new Binding(nameof(FooterTitle), source: this));
            var subTitle = new Label { HorizontalTextAlignment = TextAlignment.Center };
            subTitle.SetBinding(Label.TextProperty, new Binding(nameof(FooterSubTitle), source: this));
            _Texts.Children.Add(title);
            _Texts.Children.Add(subTitle);
            _Icon.SetBinding(Image.SourceProperty, new Binding(nameof(IconImageSource), source: this));
            Arrange();
            Content = _Layout;
        }

        public string FooterTitle
        {
            get { return (string)GetValue(FooterTitleProperty); }
            set { SetValue(FooterTitleProperty, value); }
        }

        public string FooterSubTitle
        {
            get { return (string)GetValue(FooterSubTitleProperty); }
            set { SetValue(FooterSubTitleProperty, value); }
        }

        public ImageSource IconImageSource
        {
            get { return (ImageSource)GetValue(IconImageSourceProperty); }
            set { SetValue(IconImageSourceProperty, value); }
        }

        public Button.ButtonContentLayout.ImagePosition FooterImageSourceOrientation
        {
            get { return (Button.ButtonContentLayout.ImagePosition)GetValue(FooterImageSourceOrientationProperty); }
            set { SetValue(FooterImageSourceOrientationProperty, value); }
        }

        void Arrange()
        {
            var position = FooterImageSourceOrientation;
            _Layout.Children.Clear();
            // Left and Right lay the two pieces side by side; Top, Bottom and any other value
            // stack them vertically.
            _Layout.Orientation = position == Button.ButtonContentLayout.ImagePosition.Left || position == Button.ButtonContentLayout.ImagePosition.Right
                ? StackOrientation.Horizontal
                : StackOrientation.Vertical;
            // Example: Right gives a horizontal stack with the texts first and the icon second,
            // while Top gives a vertical stack with the icon above the texts.
            bool iconFirst = position == Button.ButtonContentLayout.ImagePosition.Top || position == Button.ButtonContentLayout.ImagePosition.Left;
            _Layout.Children.Add(iconFirst ? (View)_Icon : _Texts);
            _Layout.Children.Add(iconFirst ? (View)_Texts : _Icon);
        }
    }
}
