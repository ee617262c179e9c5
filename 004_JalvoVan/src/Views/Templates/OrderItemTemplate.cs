/*
 * Lays out an order-line row in a four-column grid built in code, with every value bound by path
 * to the row's binding context. Column 0 stacks three views in one cell: the quantity, a status
 * dot and the set marker. The last column holds a second dot for the send state, and
 * CreateStatusDot gives both dots the same size and placement.
 */
using Xamarin.Forms;

namespace JalvoVan.Views.Templates
{
    /// <summary>
    /// Body of an order-line row (a SalesOrderItem holding a SalesOrderDetail): quantity with the
    /// line's status dot, "M" for a set element, name, total and the send-status dot. The swipe
    /// actions are added by the page that builds the cell.
    /// </summary>
    public class OrderItemTemplate : ContentView
    {
        public OrderItemTemplate()
        {
            var grid = new Grid
            {
                Padding = new Thickness(0, 0, 2, 0),
                ColumnSpacing = 0
            };
            // With widths of 52, star, 80 and 16, the name column takes all the space left after
            // the 148 fixed units.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(52) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16) });

            // The right margin of 12 keeps the quantity text clear of the 8-unit dot and its
            // 2-unit margins at the end of the same cell.
            var qtyLabel = new Label { Margin = new Thickness(0, 0, 12, 0), HorizontalTextAlignment = TextAlignment.End };
            qtyLabel.SetBinding(Label.TextProperty, "SalesOrderDetail.Qty");
            grid.Children.Add(qtyLabel, 0, 0);

            var statusDot = CreateStatusDot();
            // The dot's colour comes from the line's Status through a converter looked up by key
            // in the application resources.
            statusDot.SetBinding(BackgroundColorProperty, new Binding("Status", converter: (IValueConverter)Application.Current.Resources["SalesOrderDetailStatusToColorConverter"]));
            grid.Children.Add(statusDot, 0, 0);

            var setDetailLabel = new Label { Text = "M" };
            // The "M" appears only when IsSetDetailElement is true, and it shares column 0 with
            // the quantity and the dot.
            setDetailLabel.SetBinding(IsVisibleProperty, "IsSetDetailElement");
            grid.Children.Add(setDetailLabel, 0, 0);

            var nameLabel = new Label { LineBreakMode = LineBreakMode.TailTruncation };
            nameLabel.SetBinding(Label.TextProperty, "SalesOrderDetail.Name");
            grid.Children.Add(nameLabel, 1, 0);

            var totalLabel = new Label { HorizontalTextAlignment = TextAlignment.End };
            // The 0.00 format always shows two decimals, so 12.5 shows as 12.50, using the current
            // culture's decimal separator.
            totalLabel.SetBinding(Label.TextProperty, new Binding("SalesOrderDetail.SubTotal", stringFormat: "{0:0.00}"));
            grid.Children.Add(totalLabel, 2, 0);

            var sendStatusDot = CreateStatusDot();
            // The send-state dot is bound like the status dot, but on SendStatus with
            // SendStatusToColorConverter, and it has the narrow last column to itself.
            sendStatusDot.SetBinding(BackgroundColorProperty, new Binding("SendStatus", BindingMode.OneWay, (IValueConverter)Application.Current.Resources["SendStatusToColorConverter"]));
            grid.Children.Add(sendStatusDot, 3, 0);

            Content = grid;
        }

        /// <summary>
        /// Returns a new 8-by-8 box with a 2-unit margin, pushed to the end of its cell and centred
        /// vertically; each caller binds its colour.
        /// </summary>
        static BoxView CreateStatusDot()
        {
            return new BoxView
            {
                WidthRequest = 8,
                HeightRequest = 8,
                Margin = new Thickness(2),
                CornerRadius = new CornerRadius(25),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
        }
    }
}
