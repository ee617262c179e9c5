/*
 * Keeps one screen of a paged product grid: a fixed matrix of ProductItemHolder cells that is
 * refilled, one block of rows at a time, from the product items of the assigned ProductPage.
 * Assigning ProductPage computes MaxPageIndex from the items' highest Row and then resets or
 * reapplies CurrentPageIndex. The CurrentPageIndex setter clears every cell, places the items
 * whose Row falls in the current block, raises notifications for all paging values and then starts
 * an asynchronous stock refresh. Changing CurrentPriceType refills the cells with the new price
 * type. Paging values are computed on read from CurrentPageIndex, MaxPageIndex and CanDownPage,
 * and CanDownPage fixes the page count at six.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Brimera.Objects;

namespace JalvoVan.Models
{
    /// <summary>
    /// Change notifications go through the inherited NotifyPropertyChanged, either with no argument
    /// inside a setter or with an explicit property name for values that depend on the one just
    /// changed.
    /// </summary>
    public sealed class ProductPageHolder: Brimera.Objects.BaseObject
    {
        /// <summary>
        /// Fifty named references to the cells of the default 10 by 5 matrix, in the form
        /// _ProductItemHolder_row_column. The constructor fills them once and the
        /// ProductItemHolder_r_c properties expose them.
        /// </summary>
        private ProductItemHolder _ProductItemHolder_0_0;
        private ProductItemHolder _ProductItemHolder_0_1;
        private ProductItemHolder _ProductItemHolder_0_2;
        private ProductItemHolder _ProductItemHolder_0_3;
        private ProductItemHolder _ProductItemHolder_0_4;
        private ProductItemHolder _ProductItemHolder_1_0;
        private ProductItemHolder _ProductItemHolder_1_1;
        private ProductItemHolder _ProductItemHolder_1_2;
        private ProductItemHolder _ProductItemHolder_1_3;
        private ProductItemHolder _ProductItemHolder_1_4;
        private ProductItemHolder _ProductItemHolder_2_0;
        private ProductItemHolder _ProductItemHolder_2_1;
        private ProductItemHolder _ProductItemHolder_2_2;
        private ProductItemHolder _ProductItemHolder_2_3;
        private ProductItemHolder _ProductItemHolder_2_4;
        private ProductItemHolder _ProductItemHolder_3_0;
        private ProductItemHolder _ProductItemHolder_3_1;
        private ProductItemHolder _ProductItemHolder_3_2;
        private ProductItemHolder _ProductItemHolder_3_3;
        private ProductItemHolder _ProductItemHolder_3_4;
        private ProductItemHolder _ProductItemHolder_4_0;
        private ProductItemHolder _ProductItemHolder_4_1;
        private ProductItemHolder _ProductItemHolder_4_2;
        private ProductItemHolder _ProductItemHolder_4_3;
        private ProductItemHolder _ProductItemHolder_4_4;
        private ProductItemHolder _ProductItemHolder_5_0;
        private ProductItemHolder _ProductItemHolder_5_1;
        private ProductItemHolder _ProductItemHolder_5_2;
        private ProductItemHolder _ProductItemHolder_5_3;
        private ProductItemHolder _ProductItemHolder_5_4;
        private ProductItemHolder _ProductItemHolder_6_0;
        private ProductItemHolder _ProductItemHolder_6_1;
        private ProductItemHolder _ProductItemHolder_6_2;
        private ProductItemHolder _ProductItemHolder_6_3;
        private ProductItemHolder _ProductItemHolder_6_4;
        private ProductItemHolder _ProductItemHolder_7_0;
        private ProductItemHolder _ProductItemHolder_7_1;
        private ProductItemHolder _ProductItemHolder_7_2;
        private ProductItemHolder _ProductItemHolder_7_3;
        private ProductItemHolder _ProductItemHolder_7_4;
        private ProductItemHolder _ProductItemHolder_8_0;
        private ProductItemHolder _ProductItemHolder_8_1;
        private ProductItemHolder _ProductItemHolder_8_2;
        private ProductItemHolder _ProductItemHolder_8_3;
        private ProductItemHolder _ProductItemHolder_8_4;
        private ProductItemHolder _ProductItemHolder_9_0;
        private ProductItemHolder _ProductItemHolder_9_1;
        private ProductItemHolder _ProductItemHolder_9_2;
        private ProductItemHolder _ProductItemHolder_9_3;
        private ProductItemHolder _ProductItemHolder_9_4;


        /// <summary>
        /// Price type handed to every cell when it is cleared or refilled. CurrentPriceType changes
        /// it and refills the cells; SetInitialPriceType changes it without refilling.
        /// </summary>
        private int _CurrentPriceType;
        /// <summary>
        /// When true, paging may go past MaxPageIndex up to a fixed six pages; PageCount,
        /// DownPageNumber and HasDownPage all branch on it.
        /// </summary>
        private bool _CanDownPage;

        /// <summary>
        /// Zero-based block of rows shown: page n holds item rows n*RowLength through
        /// (n+1)*RowLength-1, so with 10 rows page 2 holds rows 20 to 29. Nothing checks its range
        /// when it is set.
        /// </summary>
        private int _CurrentPageIndex;
        /// <summary>
        /// Source of the items spread over the cells. While it is null, DispatchProductItems only
        /// clears the cells.
        /// </summary>
        private ProductPage _ProductPage;
        private bool _IsVisible;

        /// <summary>
        /// Grid size in cells per page. The constructor overwrites these defaults with its
        /// arguments. Because the named fields read cells up to [9,4], the matrix must have at
        /// least 10 rows and 5 columns.
        /// </summary>
        public int RowLength = 10;
        public int ColLength = 5;

        /// <summary>
        /// Builds the matrix row by row and appends each cell to ProductItemHolders in the same
        /// order, so cell [i,j] sits at position i*ColLength+j; with 5 columns, cell [2,3] is item
        /// 13. Each cell receives its row, its column and this page as its owner.
        /// </summary>
        public ProductPageHolder(int rowLength = 10, int colLength = 5)
        {
            RowLength = rowLength;
            ColLength = colLength;

            ProductItemHolderMatrix = new ProductItemHolder[RowLength, ColLength];
            ProductItemHolders = new ObservableCollection<ProductItemHolder>();
            // Every cell is created here and none is created later, so the matrix never contains
            // null entries.
            for (int i = 0; i < RowLength; i++)
            {
                for (int j = 0; j < ColLength; j++)
                {
                    ProductItemHolderMatrix[i, j] = new ProductItemHolder(i, j, this);
                    ProductItemHolders.Add(ProductItemHolderMatrix[i, j]);
                }
            }

            // The named fields point to the same objects as the matrix and the collection. State
            // changed on a holder through one of them is seen through the other two.
            _ProductItemHolder_0_0 = ProductItemHolderMatrix[0, 0];
            _ProductItemHolder_0_1 = ProductItemHolderMatrix[0, 1];
            _ProductItemHolder_0_2 = ProductItemHolderMatrix[0, 2];
            _ProductItemHolder_0_3 = ProductItemHolderMatrix[0, 3];
            _ProductItemHolder_0_4 = ProductItemHolderMatrix[0, 4];

            _ProductItemHolder_1_0 = ProductItemHolderMatrix[1, 0];
            _ProductItemHolder_1_1 = ProductItemHolderMatrix[1, 1];
            _ProductItemHolder_1_2 = ProductItemHolderMatrix[1, 2];
            _ProductItemHolder_1_3 = ProductItemHolderMatrix[1, 3];
            _ProductItemHolder_1_4 = ProductItemHolderMatrix[1, 4];

            _ProductItemHolder_2_0 = ProductItemHolderMatrix[2, 0];
            _ProductItemHolder_2_1 = ProductItemHolderMatrix[2, 1];
            _ProductItemHolder_2_2 = ProductItemHolderMatrix[2, 2];
            _ProductItemHolder_2_3 = ProductItemHolderMatrix[2, 3];
            _ProductItemHolder_2_4 = ProductItemHolderMatrix[2, 4];

            _ProductItemHolder_3_0 = ProductItemHolderMatrix[3, 0];
            _ProductItemHolder_3_1 = ProductItemHolderMatrix[3, 1];
            _ProductItemHolder_3_2 = ProductItemHolderMatrix[3, 2];
            _ProductItemHolder_3_3 = ProductItemHolderMatrix[3, 3];
            _ProductItemHolder_3_4 = ProductItemHolderMatrix[3, 4];

            _ProductItemHolder_4_0 = ProductItemHolderMatrix[4, 0];
            _ProductItemHolder_4_1 = ProductItemHolderMatrix[4, 1];
            _ProductItemHolder_4_2 = ProductItemHolderMatrix[4, 2];
            _ProductItemHolder_4_3 = ProductItemHolderMatrix[4, 3];
            _ProductItemHolder_4_4 = ProductItemHolderMatrix[4, 4];

            _ProductItemHolder_5_0 = ProductItemHolderMatrix[5, 0];
            _ProductItemHolder_5_1 = ProductItemHolderMatrix[5, 1];
            _ProductItemHolder_5_2 = ProductItemHolderMatrix[5, 2];
            _ProductItemHolder_5_3 = ProductItemHolderMatrix[5, 3];
            _ProductItemHolder_5_4 = ProductItemHolderMatrix[5, 4];

            _ProductItemHolder_6_0 = ProductItemHolderMatrix[6, 0];
            _ProductItemHolder_6_1 = ProductItemHolderMatrix[6, 1];
            _ProductItemHolder_6_2 = ProductItemHolderMatrix[6, 2];
            _ProductItemHolder_6_3 = ProductItemHolderMatrix[6, 3];
            _ProductItemHolder_6_4 = ProductItemHolderMatrix[6, 4];

            _ProductItemHolder_7_0 = ProductItemHolderMatrix[7, 0];
            _ProductItemHolder_7_1 = ProductItemHolderMatrix[7, 1];
            _ProductItemHolder_7_2 = ProductItemHolderMatrix[7, 2];
            _ProductItemHolder_7_3 = ProductItemHolderMatrix[7, 3];
            _ProductItemHolder_7_4 = ProductItemHolderMatrix[7, 4];

            _ProductItemHolder_8_0 = ProductItemHolderMatrix[8, 0];
            _ProductItemHolder_8_1 = ProductItemHolderMatrix[8, 1];
            _ProductItemHolder_8_2 = ProductItemHolderMatrix[8, 2];
            _ProductItemHolder_8_3 = ProductItemHolderMatrix[8, 3];
            _ProductItemHolder_8_4 = ProductItemHolderMatrix[8, 4];

            _ProductItemHolder_9_0 = ProductItemHolderMatrix[9, 0];
            _ProductItemHolder_9_1 = ProductItemHolderMatrix[9, 1];
            _ProductItemHolder_9_2 = ProductItemHolderMatrix[9, 2];
            _ProductItemHolder_9_3 = ProductItemHolderMatrix[9, 3];
            _ProductItemHolder_9_4 = ProductItemHolderMatrix[9, 4];

        }

        /// <summary>
        /// Row-major grid of cells, addressed by [row within page, column]. Its GetLength values
        /// set the size of the row block that one page covers.
        /// </summary>
        public ProductItemHolder[,] ProductItemHolderMatrix { get; private set; }
    
        /// <summary>
        /// Flat list of the same cells in row-major order; RefreshStockProperties and
        /// GetProductItemHoldersOrderByIndex search this list, not the matrix.
        /// </summary>
        public ObservableCollection<ProductItemHolder> ProductItemHolders { get; private set; }

        /// <summary>
        /// Returns a new list of cells. With true, only cells holding a product item are kept,
        /// sorted by their Index. With false, every cell is returned in the order it was added.
        /// </summary>
        public List<ProductItemHolder> GetProductItemHoldersOrderByIndex(bool onlyProductItems)
        {
            if (onlyProductItems)
            {
                // OrderBy is a stable sort, so cells with the same Index keep their row-major
                // order relative to each other.
                return ProductItemHolders.Where(it => it.ProductItem != null).OrderBy(it => it.Index).ToList();
            }
            else
            {
                // Empty cells are included and Index plays no part here. ToList gives the caller
                // its own list, so adding or removing entries does not touch ProductItemHolders.
                return ProductItemHolders.ToList();
            }

        }

        /// <summary>
        /// Setting a named property replaces only its backing field and raises a change for that
        /// name. The matrix cell and ProductItemHolders keep the old holder, and paging and stock
        /// refresh work only on those two.
        /// </summary>
        public ProductItemHolder ProductItemHolder_0_0
        {
            get
            {
                return _ProductItemHolder_0_0;
            }
            set
            {
                _ProductItemHolder_0_0 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_0_1
        {
            get
            {
                return _ProductItemHolder_0_1;
            }
            set
            {
                _ProductItemHolder_0_1 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_0_2
        {
            get
            {
                return _ProductItemHolder_0_2;
            }
            set
            {
                _ProductItemHolder_0_2 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_0_3
        {
            get
            {
                return _ProductItemHolder_0_3;
            }
            set
            {
                _ProductItemHolder_0_3 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_0_4
        {
            get
            {
                return _ProductItemHolder_0_4;
            }
            set
            {
                _ProductItemHolder_0_4 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_1_0
        {
            get
            {
                return _ProductItemHolder_1_0;
            }
            set
            {
                _ProductItemHolder_1_0 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_1_1
        {
            get
            {
                return _ProductItemHolder_1_1;
            }
            set
            {
                _ProductItemHolder_1_1 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_1_2
        {
            get
            {
                return _ProductItemHolder_1_2;
            }
            set
            {
                _ProductItemHolder_1_2 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_1_3
        {
            get
            {
                return _ProductItemHolder_1_3;
            }
            set
            {
                _ProductItemHolder_1_3 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_1_4
        {
            get
            {
                return _ProductItemHolder_1_4;
            }
            set
            {
                _ProductItemHolder_1_4 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_2_0
        {
            get
            {
                return _ProductItemHolder_2_0;
            }
            set
            {
                _ProductItemHolder_2_0 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_2_1
        {
            get
            {
                return _ProductItemHolder_2_1;
            }
            set
            {
                _ProductItemHolder_2_1 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_2_2
        {
            get
            {
                return _ProductItemHolder_2_2;
            }
            set
            {
                _ProductItemHolder_2_2 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_2_3
        {
            get
            {
                return _ProductItemHolder_2_3;
            }
            set
            {
                _ProductItemHolder_2_3 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_2_4
        {
            get
            {
                return _ProductItemHolder_2_4;
            }
            set
            {
                _ProductItemHolder_2_4 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_3_0
        {
            get
            {
                return _ProductItemHolder_3_0;
            }
            set
            {
                _ProductItemHolder_3_0 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_3_1
        {
            get
            {
                return _ProductItemHolder_3_1;
            }
            set
            {
                _ProductItemHolder_3_1 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_3_2
        {
            get
            {
                return _ProductItemHolder_3_2;
            }
            set
            {
                _ProductItemHolder_3_2 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_3_3
        {
            get
            {
                return _ProductItemHolder_3_3;
            }
            set
            {
                _ProductItemHolder_3_3 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_3_4
        {
            get
            {
                return _ProductItemHolder_3_4;
            }
            set
            {
                _ProductItemHolder_3_4 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_4_0
        {
            get
            {
                return _ProductItemHolder_4_0;
            }
            set
            {
                _ProductItemHolder_4_0 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_4_1
        {
            get
            {
                return _ProductItemHolder_4_1;
            }
            set
            {
                _ProductItemHolder_4_1 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_4_2
        {
            get
            {
                return _ProductItemHolder_4_2;
            }
            set
            {
                _ProductItemHolder_4_2 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_4_3
        {
            get
            {
                return _ProductItemHolder_4_3;
            }
            set
            {
                _ProductItemHolder_4_3 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_4_4
        {
            get
            {
                return _ProductItemHolder_4_4;
            }
            set
            {
                _ProductItemHolder_4_4 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_5_0
        {
            get
            {
                return _ProductItemHolder_5_0;
            }
            set
            {
                _ProductItemHolder_5_0 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_5_1
        {
            get
            {
                return _ProductItemHolder_5_1;
            }
            set
            {
                _ProductItemHolder_5_1 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_5_2
        {
            get
            {
                return _ProductItemHolder_5_2;
            }
            set
            {
                _ProductItemHolder_5_2 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_5_3
        {
            get
            {
                return _ProductItemHolder_5_3;
            }
            set
            {
                _ProductItemHolder_5_3 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_5_4
        {
            get
            {
                return _ProductItemHolder_5_4;
            }
            set
            {
                _ProductItemHolder_5_4 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_6_0
        {
            get
            {
                return _ProductItemHolder_6_0;
            }
            set
            {
                _ProductItemHolder_6_0 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_6_1
        {
            get
            {
                return _ProductItemHolder_6_1;
            }
            set
            {
                _ProductItemHolder_6_1 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_6_2
        {
            get
            {
                return _ProductItemHolder_6_2;
            }
            set
            {
                _ProductItemHolder_6_2 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_6_3
        {
            get
            {
                return _ProductItemHolder_6_3;
            }
            set
            {
                _ProductItemHolder_6_3 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_6_4
        {
            get
            {
                return _ProductItemHolder_6_4;
            }
            set
            {
                _ProductItemHolder_6_4 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_7_0
        {
            get
            {
                return _ProductItemHolder_7_0;
            }
            set
            {
                _ProductItemHolder_7_0 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_7_1
        {
            get
            {
                return _ProductItemHolder_7_1;
            }
            set
            {
                _ProductItemHolder_7_1 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_7_2
        {
            get
            {
                return _ProductItemHolder_7_2;
            }
            set
            {
                _ProductItemHolder_7_2 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_7_3
        {
            get
            {
                return _ProductItemHolder_7_3;
            }
            set
            {
                _ProductItemHolder_7_3 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_7_4
        {
            get
            {
                return _ProductItemHolder_7_4;
            }
            set
            {
                _ProductItemHolder_7_4 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_8_0
        {
            get
            {
                return _ProductItemHolder_8_0;
            }
            set
            {
                _ProductItemHolder_8_0 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_8_1
        {
            get
            {
                return _ProductItemHolder_8_1;
            }
            set
            {
                _ProductItemHolder_8_1 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_8_2
        {
            get
            {
                return _ProductItemHolder_8_2;
            }
            set
            {
                _ProductItemHolder_8_2 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_8_3
        {
            get
            {
                return _ProductItemHolder_8_3;
            }
            set
            {
                _ProductItemHolder_8_3 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_8_4
        {
            get
            {
                return _ProductItemHolder_8_4;
            }
            set
            {
                _ProductItemHolder_8_4 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_9_0
        {
            get
            {
                return _ProductItemHolder_9_0;
            }
            set
            {
                _ProductItemHolder_9_0 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_9_1
        {
            get
            {
                return _ProductItemHolder_9_1;
            }
            set
            {
                _ProductItemHolder_9_1 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_9_2
        {
            get
            {
                return _ProductItemHolder_9_2;
            }
            set
            {
                _ProductItemHolder_9_2 = value;
                NotifyPropertyChanged();
            }
        }

        public ProductItemHolder ProductItemHolder_9_3
        {
            get
            {
                return _ProductItemHolder_9_3;
            }
            set
            {
                _ProductItemHolder_9_3 = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Bottom-right cell of the default grid, matching matrix cell [9,4] after construction.
        /// </summary>
        public ProductItemHolder ProductItemHolder_9_4
        {
            get
            {
                return _ProductItemHolder_9_4;
            }
            set
            {
                _ProductItemHolder_9_4 = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// True while a later real page exists, or while CanDownPage allows moving toward the sixth
        /// page. Example: MaxPageIndex 1 and CanDownPage true at index 3 gives false || (3 &lt; 5),
        /// which is true; at index 5 both parts are false.
        /// </summary>
        public bool HasDownPage
        {
            get
            {
                return CurrentPageIndex < MaxPageIndex || (CanDownPage && CurrentPageIndex < PageCount - 1);
            }
        }

        /// <summary>
        /// The first page is index 0, so any higher index has a page before it.
        /// </summary>
        public bool HasUpPage
        {
            get
            {
                return CurrentPageIndex > 0;
            }
        }

        /// <summary>
        /// Stores the price type and announces it, together with the two price-type display names,
        /// without calling DispatchProductItems. The cells therefore keep whatever prices they were
        /// last filled with until the next refill.
        /// </summary>
        internal void SetInitialPriceType(int priceType)
        {
            _CurrentPriceType = priceType;
            NotifyPropertyChanged(nameof(CurrentPriceType));
            NotifyPropertyChanged("DisplayedPriceType");
            NotifyPropertyChanged("IsStandardPriceType");
        }

        public int CurrentPriceType
        {
            get
            {
                return _CurrentPriceType;
            }
            // The refill comes after the store, so DispatchProductItems reads the new price type
            // when it clears and fills each cell.
            set
            {
                
                SetInitialPriceType(value);
                DispatchProductItems();
            }

        }

        /// <summary>
        /// Raises a change only for this name. PageCount, DownPageNumber and HasDownPage are
        /// re-announced the next time CurrentPageIndex is set.
        /// </summary>
        public bool CanDownPage
        {
            get
            {
                return _CanDownPage;
            }
            set
            {
                _CanDownPage = value;
                NotifyPropertyChanged();
            }
        }

        public int CurrentPageIndex
        {
            get
            {
                return _CurrentPageIndex;
            }
            // The order matters: the index is stored first, because DispatchProductItems reads it
            // to choose the row block, and the notifications follow the refill so bound readers
            // see the new cell contents.
            set
            {
                _CurrentPageIndex = value;
                DispatchProductItems();
                NotifyPropertyChanged();

                // These values are all computed from CurrentPageIndex, so each one is announced by
                // name here; their getters store nothing of their own.
                NotifyPropertyChanged(nameof(HasUpPage));
                NotifyPropertyChanged(nameof(HasDownPage));
                NotifyPropertyChanged(nameof(UpPageNumber));
                NotifyPropertyChanged(nameof(DownPageNumber));
                NotifyPropertyChanged(nameof(CurrentPageNumber));
                NotifyPropertyChanged(nameof(PageCount));

                // Started after the refill because it looks up cells by the products now placed in
                // them. It is async void, so the setter returns before stock figures arrive.
                RefreshStockProperties();
            }
        }

        /// <summary>
        /// One-based number of the previous page. Index minus one, plus one, leaves the index
        /// itself: index 3 gives 3 and index 1 gives 1. Index 0 would give 0, so it is raised to 1.
        /// </summary>
        public int UpPageNumber
        {
            get
            {
                int result = CurrentPageIndex - 1 + 1;
                return result == 0 ? 1 : result;
            }
        }

        /// <summary>
        /// One-based number of the next page (index plus two), capped at the last page. With
        /// CanDownPage, index 4 gives 6 and index 5 gives 7, which is capped to 6. Without it,
        /// MaxPageIndex 2 makes PageCount 3, so index 2 gives 4, which is capped to 3.
        /// </summary>
        public int DownPageNumber
        {
            get
            {
                int result = CurrentPageIndex + 1 + 1;
                
                if (CanDownPage)
                    return result >= 6 ? 6 : result;
                else
                    return result >= PageCount ? PageCount : result;
            }
        }

        /// <summary>
        /// Fixed at six when CanDownPage is set; otherwise one more than MaxPageIndex, so
        /// MaxPageIndex 2 gives three pages.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (CanDownPage)
                {
                    return 6;
                }
                else
                {
                    return MaxPageIndex + 1;
                }

            }
        }

        /// <summary>
        /// One-based form of CurrentPageIndex: index 0 reads as page 1.
        /// </summary>
        public int CurrentPageNumber
        {
            get
            {
                return CurrentPageIndex + 1;
            }
        }

        /// <summary>
        /// Highest page index that holds items. The ProductPage setter writes it without raising a
        /// change; it reaches bindings through the notifications of the CurrentPageIndex setter
        /// that follows.
        /// </summary>
        public int MaxPageIndex { get; set; }

        /// <summary>
        /// Fetches product lines asynchronously and copies stock figures from each stock-bound line
        /// onto the cell that shows the same product, then lets that cell recompute its stock
        /// display. Cells showing other products are left untouched.
        /// </summary>
        internal async void RefreshStockProperties()
        {
            // Any exception from the fetch or the copy ends the refresh without being reported.
            // Cells updated before the failure keep their new figures.
            try
            {
                var task = ASSalesOrderManager.GetProductLinesAsync();
                var productLineResults = await task;

                // A result without a ProductLines list leaves every cell as it is.
                if (productLineResults.ProductLines != null)
                {
                    foreach (ProductLine pl in productLineResults.ProductLines)
                    {
                        // Only stock-bound lines carry figures worth copying; every other line is
                        // skipped.
                        if (!pl.IsStockBinding)
                        {
                            continue;
                        }


                        // The null-conditional test passes over empty cells. Only the first
                        // matching cell is updated, so a product placed twice on a page refreshes
                        // once.
                        var query = ProductItemHolders.Where(piH => piH.ProductItem?.ProductId == pl.ProductId);
                        var productItemHolder = query.FirstOrDefault();
                        if (productItemHolder != null)
                        {
                            // New quantities still held in memory are added to the pending orders
                            // from the line: with 3 pending on the line and 2 in memory,
                            // PendingOrdersQty becomes 5.
                            decimal pendingCount = Convert.ToDecimal(ASSalesOrderDetailManager.GetNewQtyInMemory(pl.ProductId));
                            productItemHolder.ProductItem.QtyInStock = pl.QtyInStock;
                            productItemHolder.ProductItem.PendingOrdersQty = pl.PendingOrdersQty + pendingCount;
                            productItemHolder.ProductItem.OutOfStockAction = pl.OutOfStockAction;
                            productItemHolder.RefreshStockProperties();
                        }
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Clears every cell with the current price type, then places only the items whose Row lies
        /// in the current page's block. The clear runs first, so cells with no item on this page
        /// come out empty rather than keeping items from the previous page.
        /// </summary>
        public void DispatchProductItems()
        {
            // The clear loop is bounded by RowLength and ColLength, while the placement below is
            // bounded by the matrix's own lengths. The two agree as long as those fields keep
            // their constructor values.
            for (int i = 0; i < RowLength; i++)
            {
                for (int j = 0; j < ColLength; j++)
                {
                    ProductItemHolderMatrix[i, j].Clear(CurrentPriceType);
                }
            }

            // Without a page, the cells stay cleared.
            if (ProductPage != null)
            {

                var productItems = ASProductItemManager.GetProductItems(ProductPage.ProductPageId);
                int holderRowLength = ProductItemHolderMatrix.GetLength(0);
                int holderColLength = ProductItemHolderMatrix.GetLength(1);

                // Row window for the page: with 10 rows per page, index 2 gives minRow 20 and
                // maxRow 30, and maxRow is excluded.
                int minRow = CurrentPageIndex * holderRowLength;
                int maxRow = (CurrentPageIndex * holderRowLength + holderRowLength);

                foreach (ProductItem productItem in productItems)
                {
                    if (productItem.Row >= minRow && productItem.Row < maxRow)
                    {
                        // Converts the absolute row to a row within the page: row 23 on page 2
                        // becomes row 3, so an item at Row 23, Column 4 fills cell [3,4].
                        int realRow = productItem.Row - CurrentPageIndex * holderRowLength;
                        // Items with a Column at or beyond the grid width are skipped rather than
                        // placed.
                        if (realRow < holderRowLength && productItem.Column < holderColLength)
                        {
                            ProductItemHolderMatrix[realRow, productItem.Column].RefreshProperties(productItem, CurrentPriceType);
                        }
                    }
                }
            }
        }

        public ProductPage ProductPage
        {
            get
            {
                return _ProductPage;
            }
            // Replaces the page and, when it is not null, recomputes MaxPageIndex from the page's
            // items, then reruns the CurrentPageIndex setter so the cells, the paging values and
            // the stock figures are all refreshed.
            set
            {
                // Computed before the store so it compares the old page with the new one using ==.
                bool pageChanged = !(_ProductPage == value);
                _ProductPage = value;
                if (_ProductPage != null)
                {
                    var productItems = ASProductItemManager.GetProductItems(_ProductPage.ProductPageId);
                    int holderRowLength = ProductItemHolderMatrix.GetLength(0);
                    // Starts at 0, so an empty item list, or one whose rows are all 0 or below,
                    // counts as a single row.
                    int maxRow = 0;
                    foreach (ProductItem pi in productItems)
                    {
                        if (pi.Row > maxRow)
                            maxRow = pi.Row;
                    }
                    // Turns the highest row index into a row count: a highest Row of 23 gives 24
                    // rows.
                    maxRow++;

                    // Ceiling of rows divided by rows per page, minus one. Example: 24 rows gives
                    // 24/10 = 2 with remainder 4, so index 2 covers rows 20 to 29; 20 rows gives 2
                    // with remainder 0, minus 1, so index 1; 1 row gives index 0.
                    MaxPageIndex = maxRow / holderRowLength + (maxRow % holderRowLength == 0 ? -1 : 0);

                    // A new page starts at its first block. Assigning the same page assigns the
                    // current index to itself, which reruns the setter and refills the cells from
                    // freshly fetched items.
                    if (pageChanged)
                        CurrentPageIndex = 0;
                    else
                        CurrentPageIndex = CurrentPageIndex;
                }
                // Raised even when the value is null. A null page leaves MaxPageIndex,
                // CurrentPageIndex and the cells exactly as they were.
                NotifyPropertyChanged();

            }
        }


        public bool IsVisible
        {
            get
            {
                return _IsVisible;
            }
            set
            {
                // Assigning the current value returns before the store, so no change notification
                // is raised.
                if (_IsVisible == value)
                    return;

                _IsVisible = value;
                NotifyPropertyChanged();
            }
        }
    }
}
