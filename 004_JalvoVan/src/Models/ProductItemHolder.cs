using System;
using Brimera.Objects;

namespace JalvoVan.Models {
    /// <summary>
    /// One cell of a ProductPageHolder grid. It shows the product item dispatched to it (or
    /// nothing) and the unit price of that product for the keyboard's price type.
    /// </summary>
    public sealed class ProductItemHolder : BaseObject {

        private ProductItem _ProductItem;
        private decimal _UnitPrice;

        public ProductItemHolder(int row, int column, ProductPageHolder productPageHolder) {
            Row = row;
            Column = column;
            ProductPageHolder = productPageHolder;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        public ProductPageHolder ProductPageHolder { get; private set; }

        /// <summary>
        /// Position of the cell in reading order (row by row).
        /// </summary>
        public int Index {
            get { return Row * ProductPageHolder.ColLength + Column; }
        }

        public ProductItem ProductItem {
            get { return _ProductItem; }
            private set { _ProductItem = value; NotifyPropertyChanged(); }
        }

        public decimal UnitPrice {
            get { return _UnitPrice; }
            private set { _UnitPrice = value; NotifyPropertyChanged(); }
        }

        /// <summary>
        /// Text of the tile: the product's name, or the linked page's name (empty when the cell
        /// shows nothing).
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Stock badge: what remains of a stock-bound product, nothing otherwise.
        /// </summary>
        public string TopLeft {
            get { return ProductItem?.QtyInStock == null ? null : $"{ProductItem.RemainingQty:0}"; }
        }

        public EStockLevel StockLevel {
            get { return ProductItem?.StockLevel ?? EStockLevel.Null; }
        }

        /// <summary>
        /// Empties the cell.
        /// </summary>
        public void Clear(int priceType) {
            ProductItem = null;
            UnitPrice = decimal.Zero;
            Name = null;
            NotifyPropertyChanged(nameof(Name));
            RefreshStockProperties();
        }

        /// <summary>
        /// Shows the item; the price is the product's price for priceType, or zero when the item
        /// has no product (a link to another page) or the product is not in the configuration.
        /// </summary>
        public void RefreshProperties(ProductItem productItem, int priceType) {
            ProductItem = productItem;
            Product product = null;
            if (productItem != null && productItem.ProductId.HasValue)
                product = Appx.Instance.Ref.Products.ProductCache.GetInstance(productItem.ProductId.Value);
            UnitPrice = product != null ? product.GetUnitPrice(priceType) : decimal.Zero;
            Name = product?.Name;
            if (productItem?.LinkedProductPageId != null)
                Name = ASProductPageManager.GetProductPage(productItem.LinkedProductPageId.Value)?.Name;
            NotifyPropertyChanged(nameof(Name));
            RefreshStockProperties();
        }

        /// <summary>
        /// Tells the bound views that the stock figures of ProductItem changed.
        /// </summary>
        public void RefreshStockProperties() {
            NotifyPropertyChanged(nameof(ProductItem));
            NotifyPropertyChanged(nameof(TopLeft));
            NotifyPropertyChanged(nameof(StockLevel));
        }
    }
}
