using System.Windows.Input;
using JalvoVan.ViewModels.Base;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Base of a row view model of the order list: tapping the row runs its Command
    /// (SalesOrderMainView.PostItemsListView_ItemTapped).
    /// </summary>
    public class SalesOrderDetailViewModelBase : ViewModelBase
    {
        public ICommand Command { get; set; }
    }
}
