/*
 * Lets the user adjust quantities on a list of option rows by forwarding back presses, row taps
 * and the minus/plus buttons to a SalesOrderDetailModifierViewModel held in BindingContext.
 * LoadDataTemplate builds each row in code: a rounded card with name, stock badge, minus button,
 * quantity, plus button and price, with a centred overlay label that is shown only for inactive
 * items. Because each row's binding context is its own item, bindings to view-model commands use
 * the page as source and walk through its BindingContext. Converters are found by key in the page
 * resources first, then in the application resources.
 */
using System.Linq;
using Brimera.Objects.Models.ModelViews;
using JalvoVan.ViewModels;
using Xamarin.Forms;

namespace JalvoVan.Views {
    public partial class SalesOrderDetailModifierView : ContentPage {
        public SalesOrderDetailModifierView() {
            InitializeComponent();
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the page is not popped automatically
        /// and any navigation is left to the view model; if BindingContext is not that view model,
        /// nothing happens and the page still stays.
        /// </summary>
        protected override bool OnBackButtonPressed() {
            (BindingContext as SalesOrderDetailModifierViewModel)?.OnBackButtonPressed();
            return true;
        }

        /// <summary>
        /// A tapped option row counts as a click on it (ItemClickSalesOrderDetailQtyCommand); its
        /// selection is cleared so the same row can be tapped again. The steps list keeps its
        /// selection (bound to SelectedProductModifierModel).
        /// </summary>
        void CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Clearing the selection below raises SelectionChanged again with an empty
            // CurrentSelection, which this type test ignores, so the command runs once per tap.
            if (e.CurrentSelection.FirstOrDefault() is ModifierSalesOrderDetailModel item) {
                ((CollectionView)sender).SelectedItem = null;
                // A missing view model or a command whose CanExecute returns false turns the tap
                // into a no-op, though the selection is still cleared.
                var command = (BindingContext as SalesOrderDetailModifierViewModel)?.ItemClickSalesOrderDetailQtyCommand;
                if (command != null && command.CanExecute(item))
                    command.Execute(item);
            }
        }

        /// <summary>
        /// Builds a new row each call; the outer grid holds the card and the overlay label in the
        /// same cell, and the overlay, added later, draws on top.
        /// </summary>
        internal object LoadDataTemplate() {
            var grid = new Grid {
                Padding = new Thickness(0, 2, 0, 0),
                Margin = new Thickness(2),
                HeightRequest = 46
            };

            var tap = new TapGestureRecognizer {
                NumberOfTapsRequired = 1
            };
            // OneTime with the page as source reads the command once when the binding is set, so a
            // later change of BindingContext is not picked up by this row.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ItemClickSalesOrderDetailQtyCommand", BindingMode.OneTime, source: this));
            // The "." path passes the row's own item as the command parameter, which is the same
            // argument CollectionView_SelectionChanged gives the command.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            grid.GestureRecognizers.Add(tap);

            var frame = new Frame {
                CornerRadius = 10,
                Margin = new Thickness(0),
                Padding = new Thickness(1)
            };
            // The card border colour follows Qty through the converter, so it changes as the
            // quantity is changed with the buttons.
            frame.SetBinding(Frame.BorderColorProperty, new Binding("Qty", converter: FindConverter("QtyToSelectedColorConverter")));

            // The name takes the remaining width, while the minus button, quantity, plus button
            // and price get fixed widths of 40, 28, 40 and 62.
            var content = new Grid {
                ColumnDefinitions = {
                    new ColumnDefinition{Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*")},
                    new ColumnDefinition{Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("40")},
                    new ColumnDefinition{Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("28")},
                    new ColumnDefinition{Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("40")},
                    new ColumnDefinition{Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("62")}
                }
            };

            var nameLabel = new Label {
                HorizontalTextAlignment = (Xamarin.Forms.TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                Margin = new Thickness(4),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = (Xamarin.Forms.TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center")
            };
            nameLabel.SetBinding(Label.TextProperty, new Binding("Product.Name", BindingMode.OneTime));
            Grid.SetColumn(nameLabel, 0);
            content.Children.Add(nameLabel);

            // The stock badge shares column 0 with the name and sits at its bottom-right corner;
            // the negative vertical padding keeps it thin, and head truncation keeps the end of
            // long text.
            var stockLabel = new Label {
                Padding = new Thickness(2, -3, 0, -3),
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = (Xamarin.Forms.TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("End"),
                Margin = new Thickness(0),
                LineBreakMode = LineBreakMode.HeadTruncation,
                VerticalTextAlignment = (Xamarin.Forms.TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center"),
                VerticalOptions = LayoutOptions.End
            };
            stockLabel.SetBinding(Label.TextProperty, new Binding("TopLeft"));
            stockLabel.SetBinding(VisualElement.BackgroundColorProperty, new Binding("StockLevel", converter: FindConverter("StockLevelToColorConverter")));
            Grid.SetColumn(stockLabel, 0);
            content.Children.Add(stockLabel);

            var minusButton = new Button {
                CornerRadius = 10,
                Margin = new Thickness(1, 2),
                ImageSource = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("ic_exposure_neg_1_white_36dp.png")
            };
            // Both buttons are hidden when the selected step's IsOnOff is true, so rows in such a
            // step change only through the row tap command.
            minusButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.SelectedProductModifierModel.IsOnOff", BindingMode.OneTime, FindConverter("InverseBoolConverter"), source: this));
            minusButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MinusSalesOrderDetailQtyCommand", BindingMode.OneTime, source: this));
            minusButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            Grid.SetColumn(minusButton, 1);
            content.Children.Add(minusButton);

            var qtyLabel = new Label {
                HorizontalTextAlignment = (Xamarin.Forms.TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center"),
                Margin = new Thickness(0),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = (Xamarin.Forms.TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center")
            };
            // For example, a Qty of 3 displays as "x3".
            qtyLabel.SetBinding(Label.TextProperty, new Binding("Qty", stringFormat: "x{0}"));
            Grid.SetColumn(qtyLabel, 2);
            content.Children.Add(qtyLabel);

            var plusButton = new Button {
                CornerRadius = 10,
                Margin = new Thickness(1, 2),
                ImageSource = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("ic_exposure_plus_1_white_36dp.png")
            };
            plusButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.SelectedProductModifierModel.IsOnOff", BindingMode.OneTime, FindConverter("InverseBoolConverter"), source: this));
            plusButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.PlusSalesOrderDetailQtyCommand", BindingMode.OneTime, source: this));
            plusButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            Grid.SetColumn(plusButton, 3);
            content.Children.Add(plusButton);

            var priceLabel = new Label {
                HorizontalTextAlignment = (Xamarin.Forms.TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                Margin = new Thickness(2),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = (Xamarin.Forms.TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center")
            };
            // The "c" format uses the current culture, so a TotalPrice of 2.5 shows as "($2.50)"
            // under en-US; the next binding lets DecimalToBoolConverter decide whether the label
            // shows at all.
            priceLabel.SetBinding(Label.TextProperty, new Binding("TotalPrice", stringFormat: "({0:c})"));
            priceLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("TotalPrice", converter: FindConverter("DecimalToBoolConverter")));
            Grid.SetColumn(priceLabel, 4);
            content.Children.Add(priceLabel);

            frame.Content = content;
            grid.Children.Add(frame);

            var inactiveLabel = new Label {
                Text = "INACTIF",
                FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("28"),
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            // The overlay is shown only when IsActive is false, and it covers the card without
            // hiding it.
            inactiveLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsActive", converter: FindConverter("InverseBoolConverter")));
            grid.Children.Add(inactiveLabel);

            return grid;
        }

        /// <summary>
        /// Returns null when the key is in neither dictionary, or when the value stored under it is
        /// not an IValueConverter; page resources take priority over application resources with the
        /// same key.
        /// </summary>
        private IValueConverter FindConverter(string key) {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            return null;
        }
    }
}
