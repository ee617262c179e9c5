namespace JalvoVan.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Brimera.Objects;
    using JalvoVan.Models;
    using JalvoVan.ViewModels.Base;

    /// <summary>
    /// One tab of the order list dialog (SalesOrderListDialogViewModel): the active orders of one
    /// sales type (every type when SelectedSalesType is null). Items holds all the active orders
    /// read from the server; FilteredItems the ones of this tab that match the square (Group) and
    /// the typed value, the current user's orders first when Me is set.
    /// </summary>
    public class SalesOrderListHolder : ViewModelBase
    {
        private SalesType _SelectedSalesType;
        private SalesOrder[] _Items;
        private List<SalesOrder> _FilteredItems = new List<SalesOrder>();
        private SalesOrder _SelectedSalesOrder;
        private string _Group;
        private string _Value;
        private bool _Me;
        private string _OKText;
        private bool _IsNewEnabled;
        private bool _IsMapEnabled;
        private bool _IsOfflineMode;
        private string _ErrorInfo;
        private bool _IsNumberPanVisible = true;

        public SalesOrderListHolder()
        {
            Title = "TOUS";
        }

        /// <summary>
        /// Null for the tab showing every sales type. The tab title is the type's name.
        /// </summary>
        public SalesType SelectedSalesType
        {
            get { return _SelectedSalesType; }
            set
            {
                SetProperty(ref _SelectedSalesType, value, "", () =>
                {
                    Title = _SelectedSalesType != null ? _SelectedSalesType.Name : "TOUS";
                    RefreshFilteredItems();
                });
            }
        }

        /// <summary>
        /// Every active order, whatever its sales type; the map dialog may replace them with the
        /// orders it read.
        /// </summary>
        public SalesOrder[] Items
        {
            get { return _Items; }
            set { SetProperty(ref _Items, value, "", RefreshFilteredItems); }
        }

        public List<SalesOrder> FilteredItems
        {
            get { return _FilteredItems; }
            private set { SetProperty(ref _FilteredItems, value); }
        }

        public int FilteredCount
        {
            get { return FilteredItems.Count; }
        }

        public SalesOrder SelectedSalesOrder
        {
            get { return _SelectedSalesOrder; }
            set { SetProperty(ref _SelectedSalesOrder, value); }
        }

        public string Group
        {
            get { return _Group; }
            set { SetProperty(ref _Group, value, "", RefreshFilteredItems); }
        }

        public string Value
        {
            get { return _Value; }
            set { SetProperty(ref _Value, value, "", RefreshFilteredItems); }
        }

        public bool Me
        {
            get { return _Me; }
            set { SetProperty(ref _Me, value, "", RefreshFilteredItems); }
        }

        public string OKText
        {
            get { return _OKText; }
            set { SetProperty(ref _OKText, value); }
        }

        public bool IsNewEnabled
        {
            get { return _IsNewEnabled; }
            set { SetProperty(ref _IsNewEnabled, value); }
        }

        public bool IsMapEnabled
        {
            get { return _IsMapEnabled; }
            set { SetProperty(ref _IsMapEnabled, value); }
        }

        /// <summary>
        /// True when the orders could not be read from the server; ErrorInfo then says why.
        /// </summary>
        public bool IsOfflineMode
        {
            get { return _IsOfflineMode; }
            set { SetProperty(ref _IsOfflineMode, value); }
        }

        public string ErrorInfo
        {
            get { return _ErrorInfo; }
            set { SetProperty(ref _ErrorInfo, value); }
        }

        /// <summary>
        /// The keypad shows until several orders match a typed value; the list is then left for
        /// the user to pick one.
        /// </summary>
        public bool IsNumberPanVisible
        {
            get { return _IsNumberPanVisible; }
            set { SetProperty(ref _IsNumberPanVisible, value); }
        }

        /// <summary>
        /// Letter keys of the keypad, from the sales type's letters (see GetLetter).
        /// </summary>
        public string Letter1 => GetLetter(SelectedSalesType, 0);
        public string Letter2 => GetLetter(SelectedSalesType, 1);
        public string Letter3 => GetLetter(SelectedSalesType, 2);
        public string Letter4 => GetLetter(SelectedSalesType, 3);
        public string Letter5 => GetLetter(SelectedSalesType, 4);

        /// <summary>
        /// Reads the active orders from the server the first time, or every time when
        /// forceRefresh is set. A failure leaves the tab in offline mode.
        /// </summary>
        public async void OnAppearing(bool forceRefresh)
        {
            if (Items != null && !forceRefresh)
                return;

            IsBusy = true;
            try
            {
                Items = await ASSalesOrderManager.GetActiveSalesOrdersAsync() ?? new SalesOrder[0];
                IsOfflineMode = false;
                ErrorInfo = null;
            }
            catch (Exception ex)
            {
                IsOfflineMode = true;
                ErrorInfo = ex.Message;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public void RefreshFilteredItems()
        {
            FilteredItems = Filter(Items, SelectedSalesType, Group, Value, Me, false);
            OnPropertyChanged(nameof(FilteredCount));
        }

        /// <summary>
        /// The orders of the sales type (any when null) and of the square (any when empty) whose
        /// name starts with the typed value; the current user's orders first when me is set, then
        /// by name or by creation date. An order's square is its own Group, else its table's; an
        /// order in no square (no table) shows whatever the square.
        /// </summary>
        internal static List<SalesOrder> Filter(IEnumerable<SalesOrder> items, SalesType salesType, string group, string value, bool me, bool isOrderedByName)
        {
            if (items == null)
                return new List<SalesOrder>();

            var login = ASUserManager.GetCurrentUserLogin();
            var filtered = items.Where(it => salesType == null || it.SalesTypeName == salesType.Name)
                .Where(it => string.IsNullOrEmpty(group) || string.IsNullOrEmpty(GetGroup(it)) || GetGroup(it) == group)
                .Where(it => string.IsNullOrEmpty(value) || (it.Name ?? string.Empty).StartsWith(value, StringComparison.OrdinalIgnoreCase))
                .OrderBy(it => me && it.CreateUserLogin != login);

            return (isOrderedByName ? filtered.ThenBy(it => it.Name) : filtered.ThenBy(it => it.CreateDate)).ToList();
        }

        private static string GetGroup(SalesOrder salesOrder)
        {
            if (!string.IsNullOrEmpty(salesOrder.Group) || salesOrder.SalesLocationItemId == null)
                return salesOrder.Group;
            var salesLocationItem = Appx.Instance.Ref.SalesLocationItems.SalesLocationItemCache.GetInstance(salesOrder.SalesLocationItemId.Value);
            return salesLocationItem != null ? salesLocationItem.Group : null;
        }

        /// <summary>
        /// Letter key at index (0 to 4) from the sales type's PromptSalesLocationItemName_Letters,
        /// "TABCE" when the type has none; empty past the end of a shorter set.
        /// </summary>
        internal static string GetLetter(SalesType salesType, int index)
        {
            var letters = salesType != null ? salesType.PromptSalesLocationItemName_Letters : null;
            if (string.IsNullOrEmpty(letters))
                letters = "TABCE";
            return letters.Length > index ? letters[index].ToString() : string.Empty;
        }
    }
}
