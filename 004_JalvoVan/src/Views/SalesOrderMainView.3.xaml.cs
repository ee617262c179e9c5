using System.ComponentModel;
using JalvoVan.ViewModels;
using JalvoVan.Views.Templates;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    [DesignTimeVisible(false)]
    public partial class SalesOrderMainView : ContentPage
    {
        public SalesOrderMainView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tapping a line runs the line's own Command with a null parameter; items that are not
        /// SalesOrderDetailViewModelBase are ignored.
        /// </summary>
        private void PostItemsListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is SalesOrderDetailViewModelBase)
            {
                var item = (SalesOrderDetailViewModelBase)e.Item;
                item.Command?.Execute(null);
            }
        }

        /// <summary>
        /// Each cell built by the template gets a fresh set of seven context actions.
        /// </summary>
        private DataTemplate CreateSalesOrderDetailTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = new ViewCell();
                cell.ContextActions.Add(CreateContextAction("Qté", "ic_dialpad_white_36dp", "BindingContext.ChangeQtySalesOrderDetailCommand"));
                cell.ContextActions.Add(CreateContextAction("Delete", "ic_delete_white_36dp", "BindingContext.DeleteSalesOrderDetailCommand"));
                cell.ContextActions.Add(CreateContextAction("Enlever une quantité", "ic_exposure_neg_1_white_36dp", "BindingContext.RemoveSalesOrderDetailCommand"));
                cell.ContextActions.Add(CreateContextAction("Niveau -1", "ic_vertical_align_top_white_36dp", "BindingContext.MoveToPreviousLevelCommand"));
                cell.ContextActions.Add(CreateContextAction("Niveau +1", "ic_vertical_align_bottom_white_36dp", "BindingContext.MoveToNextLevelCommand"));
                cell.ContextActions.Add(CreateContextAction("Modifier/Suppléments", "ic_edit_white_36dp", "BindingContext.EditSideDishSalesOrderDetailCommand"));
                cell.ContextActions.Add(CreateContextAction("Commentaires", "ic_insert_comment_white_36dp", "BindingContext.EditAdjectivesCommand"));
                cell.View = new OrderItemTemplate();
                return cell;
            });
        }

        private MenuItem CreateContextAction(string text, string icon, string commandPath)
        {
            var menuItem = new MenuItem();
            // The parameter binds to the cell's own BindingContext, so each action receives the
            // order line it was invoked on.
            menuItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
            // The command resolves against this page's BindingContext rather than the cell's, so
            // every action path starts with "BindingContext." and reaches the page view model's
            // command.
            menuItem.SetBinding(MenuItem.CommandProperty, new Binding(commandPath, source: this));
            menuItem.Text = text;
            // Every action, not only Delete, is marked destructive, so all of them share the
            // platform's destructive styling.
            menuItem.IsDestructive = true;
            menuItem.IconImageSource = icon;
            return menuItem;
        }
    }
}
