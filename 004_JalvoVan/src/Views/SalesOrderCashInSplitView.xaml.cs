/*
 * Code-behind that links the page's item list to its SalesOrderCashInSplitViewModel. It keeps one
 * PropertyChanged subscription that follows the binding context, forwards each selection change,
 * and sends the back button to the view model's CancelCommand.
 */
using System.ComponentModel;
using System.Linq;
using JalvoVan.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    /// <summary>
    /// Encaissement par articles : la sélection de la liste est passée au view model
    /// (SelectedItems, RefreshSelectedItems) ; quand il la vide (SelectedItems à null), la liste
    /// est désélectionnée.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class SalesOrderCashInSplitView : ContentPage
    {
        /// <summary>
        /// The view model currently subscribed to, or null when the binding context is of another
        /// type.
        /// </summary>
        private SalesOrderCashInSplitViewModel _ViewModel;

        public SalesOrderCashInSplitView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Unhooking the previous view model first means a replaced one can no longer clear
            // this list, and the handler is never attached twice.
            if (_ViewModel != null)
                _ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            _ViewModel = BindingContext as SalesOrderCashInSplitViewModel;
            if (_ViewModel != null)
                _ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a null SelectedItems clears the list; the new list assigned in
            // ItemsView_SelectionChanged does not feed back into the control.
            if (e.PropertyName == nameof(SalesOrderCashInSplitViewModel.SelectedItems) && _ViewModel.SelectedItems == null)
                itemsView.SelectedItems.Clear();
        }

        private void ItemsView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_ViewModel == null)
                return;
            // ToList copies CurrentSelection, so the view model receives its own list rather than
            // the control's collection.
            var selectedItems = e.CurrentSelection.ToList();
            _ViewModel.SelectedItems = selectedItems;
            _ViewModel.RefreshSelectedItems(selectedItems);
        }

        protected override bool OnBackButtonPressed()
        {
            // Leaving goes through the cancel command; returning true stops the platform from
            // popping the page directly.
            _ViewModel?.CancelCommand.Execute(null);
            return true;
        }
    }
}
