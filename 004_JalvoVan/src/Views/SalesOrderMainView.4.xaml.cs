using JalvoVan.ViewModels;
using System.ComponentModel;
using Xamarin.Forms;
using JalvoVan.Services;
using Xamarin.Forms.Xaml;
using JalvoVan.ViewModels.Base;

namespace JalvoVan.Views
{
    [DesignTimeVisible(false)]
    public partial class SalesOrderMainView : ContentPage
    {
        /// <summary>
        /// Builds one order-line row: a 52/star/80/16 grid holding quantity, name, total and
        /// send-status dot, plus eight context actions bound to page commands.
        /// </summary>
        private ViewCell CreateSalesOrderItemCell()
        {
            var cell = new ViewCell();

            // Menu order here is the order the actions appear when the row is opened.
            cell.ContextActions.Add(CreateContextAction("Qté", "ic_dialpad_white_36dp", "BindingContext.ChangeQtySalesOrderDetailCommand"));
            cell.ContextActions.Add(CreateContextAction("Delete", "ic_delete_white_36dp", "BindingContext.DeleteSalesOrderDetailCommand"));
            cell.ContextActions.Add(CreateContextAction("Enlever une quantité", "ic_exposure_neg_1_white_36dp", "BindingContext.RemoveSalesOrderDetailCommand"));
            cell.ContextActions.Add(CreateContextAction("Reclamer", "ic_send_white_36dp", "BindingContext.SalesOrderDetailSendAndContinueCommand"));
            cell.ContextActions.Add(CreateContextAction("Niveau -1", "ic_vertical_align_top_white_36dp", "BindingContext.MoveToPreviousLevelCommand"));
            cell.ContextActions.Add(CreateContextAction("Niveau +1", "ic_vertical_align_bottom_white_36dp", "BindingContext.MoveToNextLevelCommand"));
            cell.ContextActions.Add(CreateContextAction("Modifier/Suppléments", "ic_edit_white_36dp", "BindingContext.EditSideDishSalesOrderDetailCommand"));
            cell.ContextActions.Add(CreateContextAction("Commentaires", "ic_insert_comment_white_36dp", "BindingContext.EditAdjectivesCommand"));

            var grid = new Grid
            {
                Padding = new Thickness(0, 0, 2, 0),
                ColumnSpacing = 0
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(52) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16) });

            var qtyLabel = new Label
            {
                Margin = new Thickness(0, 0, 12, 0),
                HorizontalTextAlignment = TextAlignment.End
            };
            Grid.SetColumn(qtyLabel, 0);
            qtyLabel.SetBinding(Label.TextProperty, "SalesOrderLine.Qty");
            grid.Children.Add(qtyLabel);

            // The status dot shares column 0 with the quantity; End alignment pushes it right,
            // into the 12-unit margin left by the quantity label.
            var statusBox = CreateStatusDot();
            Grid.SetColumn(statusBox, 0);
            statusBox.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("Status", converter: FindConverter("SalesOrderDetailStatusToColorConverter")));
            grid.Children.Add(statusBox);

            var nameLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation
            };
            Grid.SetColumn(nameLabel, 1);
            nameLabel.SetBinding(Label.TextProperty, "SalesOrderLine.Name");
            grid.Children.Add(nameLabel);

            var setDetailLabel = new Label
            {
                Text = "M",
                LineBreakMode = LineBreakMode.TailTruncation
            };
            // The set-menu mark also sits in column 0, overlapping the quantity; it shows only
            // when IsSetDetailElement is true.
            Grid.SetColumn(setDetailLabel, 0);
            setDetailLabel.SetBinding(VisualElement.IsVisibleProperty, "IsSetDetailElement");
            grid.Children.Add(setDetailLabel);

            var totalLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.End
            };
            Grid.SetColumn(totalLabel, 2);
            totalLabel.SetBinding(Label.TextProperty, "SalesOrderLine.TotalDueString");
            grid.Children.Add(totalLabel);

            var sendStatusBox = CreateStatusDot();
            Grid.SetColumn(sendStatusBox, 3);
            sendStatusBox.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("SendStatus", BindingMode.OneWay, FindConverter("SendStatusToColorConverter")));
            grid.Children.Add(sendStatusBox);

            cell.View = grid;
            return cell;
        }

        private MenuItem CreateContextAction(string text, string icon, string commandPath)
        {
            var menuItem = new MenuItem
            {
                Text = text,
                IsDestructive = true,
                IconImageSource = icon
            };
            // The parameter binds to the cell's own item, so every command receives the order line
            // that was swiped, not the page's view model.
            menuItem.SetBinding(MenuItem.CommandParameterProperty, ".");
            // The command path is resolved against _SalesOrderView rather than the cell, because
            // the cell's binding context is the line item and has no such commands.
            menuItem.SetBinding(MenuItem.CommandProperty, new Binding(commandPath, source: _SalesOrderView));
            return menuItem;
        }

        private static BoxView CreateStatusDot()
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

        /// <summary>
        /// The page's own resources take precedence; otherwise the application resources are used,
        /// where indexing throws if the key is absent. A found value that is not an IValueConverter
        /// makes the cast throw.
        /// </summary>
        private IValueConverter FindConverter(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (IValueConverter)value;
            return (IValueConverter)Application.Current.Resources[key];
        }
    }
}
