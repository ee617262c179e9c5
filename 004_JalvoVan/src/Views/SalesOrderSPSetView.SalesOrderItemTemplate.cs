using JalvoVan.ViewModels;
using JalvoVan.Views.Templates;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    public partial class SalesOrderSPSetView : ContentPage
    {
        /// <summary>
        /// Row of the chosen items list. Each cell gets its own set of swipe actions, built for each
        /// row, because MenuItems bound to one line cannot be shared between cells.
        /// </summary>
        private object LoadSalesOrderItemTemplate()
        {
            var cell = new ViewCell();
            cell.ContextActions.Add(CreateContextAction("Delete", "ic_delete_white_36dp", "BindingContext.DeleteSalesOrderDetailCommand"));
            cell.ContextActions.Add(CreateContextAction("Suppléments", "ic_add_to_photos_white_36dp", "BindingContext.EditSideDishSalesOrderDetailCommand"));
            cell.ContextActions.Add(CreateContextAction("Niveau -1", "ic_vertical_align_top_white_36dp", "BindingContext.MoveToPreviousLevelCommand"));
            cell.ContextActions.Add(CreateContextAction("Niveau +1", "ic_vertical_align_bottom_white_36dp", "BindingContext.MoveToNextLevelCommand"));
            cell.View = new OrderItemTemplate();
            return cell;
        }

        private MenuItem CreateContextAction(string text, string icon, string commandPath)
        {
            var menuItem = new MenuItem();
            // Binding "." hands the line's own bound item to the command, so the view model knows
            // which order line was swiped.
            menuItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
            // The command resolves against the page's view model rather than the line, since the
            // cell's BindingContext is the line item.
            menuItem.SetBinding(MenuItem.CommandProperty, new Binding(commandPath, source: this));
            menuItem.Text = text;
            // Every action, not just Delete, is marked destructive.
            menuItem.IsDestructive = true;
            menuItem.IconImageSource = icon;
            return menuItem;
        }
    }
}
