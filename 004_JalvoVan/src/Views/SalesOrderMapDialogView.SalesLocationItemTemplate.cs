/*
 * Builds in code the visual for one sales location item: a rounded frame whose background, labels,
 * status dot and level text bind to properties of the item set as its binding context. The owning
 * view is kept so the tap command can be reached through the page's own BindingContext, and so
 * converters are looked up in the page's resources before the application's. All children go into
 * one Grid with no row or column settings, so they overlap and are placed only by alignment and
 * margins.
 */
using JalvoVan.Models;
using Xamarin.Forms;

namespace JalvoVan.Views
{
    public partial class SalesOrderMapDialogView : ContentPage
    {
        private sealed class SalesLocationItemTemplate
        {
            /// <summary>
            /// Owning page; it serves as the binding source for the tap command and as the first
            /// resource dictionary searched for converters.
            /// </summary>
            private readonly SalesOrderMapDialogView view;

            internal SalesLocationItemTemplate(SalesOrderMapDialogView view)
            {
                this.view = view;
            }

            /// <summary>
            /// Each call returns a new, unbound element tree; values appear once its BindingContext
            /// is set to an item exposing BackColor, CustomerName, Name and the other bound
            /// properties.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var frame = new Frame
                {
                    Padding = new Thickness(0d, 0d, 0d, 0d),
                    Margin = new Thickness(0d, 0d, 0d, 0d),
                    CornerRadius = 10f,
                    BorderColor = Color.LightGray
                };
                frame.SetBinding(VisualElement.BackgroundColorProperty, "BackColor");

                var grid = new Grid();

                var customerLabel = new Label
                {
                    VerticalTextAlignment = TextAlignment.Start,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(10d, 1d, 10d, 0d),
                    LineBreakMode = LineBreakMode.HeadTruncation
                };
                customerLabel.SetBinding(Label.TextProperty, "CustomerName");
                // With no Grid.Row or Grid.Column set, every child lands in cell 0,0, so the add
                // order decides drawing order and later children draw on top.
                grid.Children.Add(customerLabel);

                var statusBox = new BoxView
                {
                    WidthRequest = 20d,
                    HeightRequest = 20d,
                    Margin = new Thickness(0d, 1d, 0d, 0d),
                    CornerRadius = new CornerRadius(25d),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start
                };
                // FindConverter can return null, and the binding then has no converter and passes
                // CurrentLevelSendStatus through unchanged.
                statusBox.SetBinding(VisualElement.BackgroundColorProperty, new Binding("CurrentLevelSendStatus", converter: FindConverter("SendStatusToColorConverter")));
                grid.Children.Add(statusBox);

                // Same 20 by 20 size and top-left alignment as the status dot, so the level text
                // is centred over it, offset by one unit to the left.
                var levelGrid = new Grid
                {
                    WidthRequest = 20d,
                    HeightRequest = 20d,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(0d),
                    Margin = new Thickness(1d, 1d, 0d, 0d),
                    ColumnSpacing = 0d,
                    RowSpacing = 0d
                };
                var levelLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                levelLabel.SetBinding(Label.TextProperty, "LastRequesteLevelToString");
                levelGrid.Children.Add(levelLabel);
                grid.Children.Add(levelGrid);

                // The 14 unit bottom margin lifts this line above guestLabel, which sits 1 unit
                // from the bottom edge.
                var machineLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    VerticalTextAlignment = TextAlignment.End,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0d, 0d, 0d, 14d),
                    LineBreakMode = LineBreakMode.HeadTruncation
                };
                machineLabel.SetBinding(Label.TextProperty, "EditingPosMachineName");
                machineLabel.FontSize = Device.GetNamedSize(NamedSize.Micro, machineLabel);
                grid.Children.Add(machineLabel);

                var guestLabel = new Label
                {
                    VerticalTextAlignment = TextAlignment.End,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0d, 0d, 0d, 1d),
                    LineBreakMode = LineBreakMode.HeadTruncation
                };
                guestLabel.SetBinding(Label.TextProperty, "GuestCount");
                grid.Children.Add(guestLabel);

                var nameLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0d, 0d, 0d, 0d),
                    LineBreakMode = LineBreakMode.CharacterWrap,
                    HeightRequest = 72d
                };
                nameLabel.SetBinding(Label.TextProperty, "Name");
                nameLabel.FontSize = Device.GetNamedSize(NamedSize.Large, nameLabel);

                var tapGesture = new TapGestureRecognizer();
                // The source is the page, not the item, so the path starts at the page's
                // BindingContext to find the command; the "." binding then passes the tapped item
                // itself as the parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SaleLocationObjectTouchedCommand", source: view));
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                tapGesture.NumberOfTapsRequired = 1;
                // Only the name label, added last and so on top, takes taps.
                nameLabel.GestureRecognizers.Add(tapGesture);
                grid.Children.Add(nameLabel);

                frame.Content = grid;
                return frame;
            }

            /// <summary>
            /// A key found in the page's resources wins even if its value is not a converter; then
            /// null is returned without checking the application resources.
            /// </summary>
            private IValueConverter FindConverter(string key)
            {
                if (view.Resources != null && view.Resources.TryGetValue(key, out object value))
                    return value as IValueConverter;
                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value as IValueConverter;
                return null;
            }
        }
    }
}
