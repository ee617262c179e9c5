/*
 * Builds one option row in code and has no bindable properties of its own. The labels bind by path
 * to the row's binding context, while the two step buttons bind through the enclosing Page to
 * reach the page's view model. Converters are looked up by key in the application resources, so
 * every key must exist before a row is created, or the indexer throws. The framed grid and an
 * overlay label share one outer grid cell, so the overlay is drawn on top.
 */
using Xamarin.Forms;

namespace JalvoVan.Views.Templates
{
    /// <summary>
    /// Row of a product option (Brimera.Objects.Models.ModelViews.ModifierSalesOrderDetailModel)
    /// in the options page: name with its stock badge, -1 / quantity / +1, total price, and
    /// "INACTIF" over an inactive product. The -1/+1 buttons run the page's
    /// Minus/PlusSalesOrderDetailQtyCommand with the row's option and are hidden for on/off
    /// options; a tap on the row itself is the list's selection.
    /// </summary>
    public class ModifierSalesOrderDetailView : ContentView
    {
        public ModifierSalesOrderDetailView()
        {
            // FindAncestor walks up from this row to the nearest Page, so the buttons read the
            // page's BindingContext instead of the row's item.
            var page = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(Page));
            var resources = Application.Current.Resources;
            var inverseBool = (IValueConverter)resources["InverseBoolConverter"];

            var frame = new Frame { CornerRadius = 10, Margin = new Thickness(0), Padding = new Thickness(1) };
            // The frame's border colour follows Qty through QtyToSelectedColorConverter.
            frame.SetBinding(Frame.BorderColorProperty, new Binding("Qty", converter: (IValueConverter)resources["QtyToSelectedColorConverter"]));

            var content = new Grid();
            // The name column takes whatever is left after the 40 + 28 + 40 + 62 = 170 fixed units
            // for minus, quantity, plus and price.
            content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            content.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            content.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(28) });
            content.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            content.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(62) });

            var nameLabel = new Label { Margin = new Thickness(4), LineBreakMode = LineBreakMode.CharacterWrap, VerticalTextAlignment = TextAlignment.Center };
            nameLabel.SetBinding(Label.TextProperty, "Product.Name");
            content.Children.Add(nameLabel, 0, 0);

            var stockLabel = new Label { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.End, LineBreakMode = LineBreakMode.HeadTruncation };
            stockLabel.SetBinding(Label.TextProperty, "TopLeft");
            stockLabel.SetBinding(BackgroundColorProperty, new Binding("StockLevel", converter: (IValueConverter)resources["StockLevelToColorConverter"]));
            // The badge shares the name's cell and is aligned to its end, so it sits in the
            // bottom-right corner over the name text.
            content.Children.Add(stockLabel, 0, 0);

            var minusButton = new Button { CornerRadius = 10, Margin = new Thickness(1, 2), ImageSource = "ic_exposure_neg_1_white_36dp.png" };
            // Visibility comes from the page's selected modifier, not from this row, so an on/off
            // modifier hides both buttons on every row at once.
            minusButton.SetBinding(IsVisibleProperty, new Binding("BindingContext.SelectedProductModifierModel.IsOnOff", converter: inverseBool, source: page));
            minusButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MinusSalesOrderDetailQtyCommand", source: page));
            // The "." path passes the row's own binding context, the option itself, as the command
            // parameter.
            minusButton.SetBinding(Button.CommandParameterProperty, ".");
            content.Children.Add(minusButton, 1, 0);

            var qtyLabel = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            qtyLabel.SetBinding(Label.TextProperty, new Binding("Qty", stringFormat: "x{0}"));
            content.Children.Add(qtyLabel, 2, 0);

            var plusButton = new Button { CornerRadius = 10, Margin = new Thickness(1, 2), ImageSource = "ic_exposure_plus_1_white_36dp.png" };
            plusButton.SetBinding(IsVisibleProperty, new Binding("BindingContext.SelectedProductModifierModel.IsOnOff", converter: inverseBool, source: page));
            plusButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.PlusSalesOrderDetailQtyCommand", source: page));
            plusButton.SetBinding(Button.CommandParameterProperty, ".");
            content.Children.Add(plusButton, 3, 0);

            var priceLabel = new Label { Margin = new Thickness(2), VerticalTextAlignment = TextAlignment.Center };
            priceLabel.SetBinding(Label.TextProperty, new Binding("TotalPrice", stringFormat: "({0:c})"));
            // DecimalToBoolConverter on TotalPrice decides whether the bracketed currency price is
            // shown at all.
            priceLabel.SetBinding(IsVisibleProperty, new Binding("TotalPrice", converter: (IValueConverter)resources["DecimalToBoolConverter"]));
            content.Children.Add(priceLabel, 4, 0);

            frame.Content = content;

            var inactiveLabel = new Label { Text = "INACTIF", FontSize = 28, TextColor = Color.Black, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
            // Added after the frame in the same outer cell, this label covers the row whenever
            // IsActive is false, through InverseBoolConverter.
            inactiveLabel.SetBinding(IsVisibleProperty, new Binding("IsActive", converter: inverseBool));

            // The top padding of 2 leaves a small gap between consecutive rows.
            var grid = new Grid { Padding = new Thickness(0, 2, 0, 0) };
            grid.Children.Add(frame);
            grid.Children.Add(inactiveLabel);
            Content = grid;
        }
    }
}
