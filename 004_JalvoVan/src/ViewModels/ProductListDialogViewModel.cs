/*
 * Builds the product lines once, from the filters and price type of ProductListDialogConfig,
 * through ASProductManager.GetProductLines, and answers through Callback. The answer is true once
 * a line is selected, with SelectedProductLine read by the caller, and false on cancel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Product picker: lists the products matching the ProductListDialogConfig filters, priced for
    /// its price type. Choosing a line answers true with SelectedProductLine.
    /// </summary>
    public class ProductListDialogViewModel : DialogViewModelBase<ProductListDialogViewModel>
    {
        private List<ProductLine> _ProductLines;
        private ProductLine _SelectedProductLine;

        public List<ProductLine> ProductLines
        {
            get { return _ProductLines; }
            set { SetProperty(ref _ProductLines, value); }
        }

        public ProductLine SelectedProductLine
        {
            get { return _SelectedProductLine; }
            set { SetProperty(ref _SelectedProductLine, value); }
        }

        public override Task InitializeAsync(object navigationData)
        {
            // Any other navigation data leaves ProductLines null and the title unchanged.
            if (navigationData is ProductListDialogConfig config)
            {
                Title = config.Title;
                // The list is computed only here, so a config changed afterwards has no effect.
                ProductLines = ASProductManager.GetProductLines(config.PriceType, config.GroupName, config.IsActive, config.IsSetRequired, config.ProductTypeFilter);
            }
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// With no selection, OK does nothing; with no Callback set, neither OK nor Cancel closes
        /// the dialog from here.
        /// </summary>
        public ICommand OkCommand => new Command(() =>
        {
            // Nothing chosen yet: the dialog stays open.
            if (SelectedProductLine != null)
                Callback?.Invoke(true, this);
        });

        public ICommand CancelCommand => new Command(() =>
        {
            // Cancel answers false and leaves any selected line in place.
            Callback?.Invoke(false, this);
        });
    }
}
