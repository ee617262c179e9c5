using System.ComponentModel;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;


namespace JalvoVan.Views
{
    [DesignTimeVisible(false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SalesOrderMainView : ContentPage
    {

        public SalesOrderMainView ()
		{
			InitializeComponent ();
		}

        /// <summary>
        /// A new DataTemplate is created on each read of this property.
        /// </summary>
        private DataTemplate SalesOrderDetailTemplate => new DataTemplate(CreateSalesOrderDetailCell);

        /// <summary>
        /// Builds one order-line row: four columns of 52, star, 80 and 16 units, so the name column
        /// takes what the fixed 148 units leave.
        /// </summary>
        private object CreateSalesOrderDetailCell()
        {
            var cell = new ViewCell();

            cell.ContextActions.Add(CreateContextAction("BindingContext.RemoveSalesOrderDetailCommand", "Enlever une quantité", "ic_exposure_neg_1_white_36dp"));
            cell.ContextActions.Add(CreateContextAction("BindingContext.EditSideDishSalesOrderDetailCommand", "Modifier/Suppléments", "ic_edit_white_36dp"));
            cell.ContextActions.Add(CreateContextAction("BindingContext.EditAdjectivesCommand", "Commentaires", "ic_insert_comment_white_36dp"));

            var grid = new Grid
            {
                Padding = new Thickness(0, 0, 2, 0),
                ColumnSpacing = 0
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(52) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16) });

            var setLabel = new Label
            {
                Margin = new Thickness(6, 0, 12, 0),
                Text = "M",
                HorizontalTextAlignment = TextAlignment.Start
            };
            setLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSetDetailElement"));
            Grid.SetColumn(setLabel, 0);
            grid.Children.Add(setLabel);

            // The status dot shares column 0 with the "M" label; End alignment keeps it at the
            // right edge, clear of the label's start-aligned text.
            var statusDot = CreateStatusDot(0);
            statusDot.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("Status", converter: (IValueConverter)FindResource("SalesOrderDetailStatusToColorConverter")));
            grid.Children.Add(statusDot);

            var nameLabel = new Label
            {
                Margin = new Thickness(6, 0, 0, 0),
                LineBreakMode = LineBreakMode.TailTruncation
            };
            nameLabel.SetBinding(Label.TextProperty, new Binding("SalesOrderDetailItem.DisplayName"));
            Grid.SetColumn(nameLabel, 1);
            grid.Children.Add(nameLabel);

            var totalLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.End
            };
            totalLabel.SetBinding(Label.TextProperty, new Binding("SalesOrderDetailItem.TotalDueString"));
            Grid.SetColumn(totalLabel, 2);
            grid.Children.Add(totalLabel);

            // Column 3 is only 16 wide, which fits the 8-unit dot plus its 2-unit margin on each
            // side.
            var sendStatusDot = CreateStatusDot(3);
            sendStatusDot.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("SendStatus", BindingMode.OneWay, (IValueConverter)FindResource("SendStatusToColorConverter")));
            grid.Children.Add(sendStatusDot);

            cell.View = grid;
            return cell;
        }

        private MenuItem CreateContextAction(string commandPath, string text, string icon)
        {
            var menuItem = new MenuItem
            {
                Text = text,
                IsDestructive = true,
                IconImageSource = icon
            };
            menuItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
            // Command is bound through the element named "_SalesOrderView", so BindingContext here
            // is that view's context, not the row's; CommandParameter "." still passes the row
            // item itself.
            menuItem.SetBinding(MenuItem.CommandProperty, new Binding(commandPath, source: this.FindByName<Element>("_SalesOrderView")));
            return menuItem;
        }

        private static BoxView CreateStatusDot(int column)
        {
            var dot = new BoxView
            {
                WidthRequest = 8,
                HeightRequest = 8,
                Margin = new Thickness(2),
                CornerRadius = new CornerRadius(25),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(dot, column);
            return dot;
        }

        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // Falls back to application resources when the page lacks the key; the indexer there
            // throws if the key is missing everywhere.
            return Application.Current.Resources[key];
        }
    }
}
