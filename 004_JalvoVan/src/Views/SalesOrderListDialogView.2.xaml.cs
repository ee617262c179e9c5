/*
 * Builds a horizontal row of ten labels, each with its Text bound to one SalesOrder property by
 * name. The row sets no BindingContext of its own, so the labels show the values of whatever
 * SalesOrder object the row inherits as its context.
 */
using Brimera.Objects;
using Xamarin.Forms;

namespace JalvoVan.Views
{
    public partial class SalesOrderListDialogView : TabbedPage
    {
        private static View CreateSalesOrderRow()
        {
            // Labels sit left to right in the order they are added, so reordering these calls
            // reorders the columns.
            var row = new StackLayout { Orientation = StackOrientation.Horizontal };
            row.Children.Add(CreateSalesOrderCell(nameof(SalesOrder.DisplayName)));
            row.Children.Add(CreateSalesOrderCell(nameof(SalesOrder.Group)));
            row.Children.Add(CreateSalesOrderCell(nameof(SalesOrder.EditPosMachineName)));
            row.Children.Add(CreateSalesOrderCell(nameof(SalesOrder.CustomerLoginInformation)));
            row.Children.Add(CreateSalesOrderCell(nameof(SalesOrder.GuestCount)));
            row.Children.Add(CreateSalesOrderCell(nameof(SalesOrder.CreateDate)));
            row.Children.Add(CreateSalesOrderCell(nameof(SalesOrder.CreateUserLogin)));
            row.Children.Add(CreateSalesOrderCell(nameof(SalesOrder.TotalDue)));
            row.Children.Add(CreateSalesOrderCell(nameof(SalesOrder.CurrentLevelSendStatus)));
            row.Children.Add(CreateSalesOrderCell(nameof(SalesOrder.LastRequesteLevelToString)));
            return row;
        }

        private static Label CreateSalesOrderCell(string path)
        {
            var label = new Label();
            // The path is resolved against the label's BindingContext at runtime; nameof only
            // checks the name against SalesOrder when compiling.
            label.SetBinding(Label.TextProperty, path);
            return label;
        }
    }
}
