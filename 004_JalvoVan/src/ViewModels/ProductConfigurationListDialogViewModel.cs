/*
 * Lists the configuration lines of the product passed in through
 * ProductConfigurationListDialogConfig, with the product name as the title, and answers through
 * Callback. The answer is true once a line is selected and false on cancel; after a true answer
 * the caller reads SelectedProductConfigurationLine.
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
    /// Lists the configurations (colour, size, price) of a configurable product. Choosing a line
    /// answers true with SelectedProductConfigurationLine.
    /// </summary>
    public class ProductConfigurationListDialogViewModel : DialogViewModelBase<ProductConfigurationListDialogViewModel>
    {
        private List<ProductConfigurationLine> _ProductConfigurationLines;
        private ProductConfigurationLine _SelectedProductConfigurationLine;

        public List<ProductConfigurationLine> ProductConfigurationLines
        {
            get { return _ProductConfigurationLines; }
            set { SetProperty(ref _ProductConfigurationLines, value); }
        }

        public ProductConfigurationLine SelectedProductConfigurationLine
        {
            get { return _SelectedProductConfigurationLine; }
            set { SetProperty(ref _SelectedProductConfigurationLine, value); }
        }

        public override Task InitializeAsync(object navigationData)
        {
            // Without a config or a product, the title and the list stay unset, so there is
            // nothing to pick.
            if (navigationData is ProductConfigurationListDialogConfig config && config.Product != null)
            {
                Title = config.Product.Name;
                ProductConfigurationLines = ASProductManager.GetProductConfigurationLines(config.Product);
            }
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// OK checks for a selection and does nothing without one; with no Callback set, neither OK
        /// nor Cancel closes anything from here.
        /// </summary>
        public ICommand OkCommand => new Command(() =>
        {
            // Nothing chosen yet: the dialog stays open.
            if (SelectedProductConfigurationLine != null)
                Callback?.Invoke(true, this);
        });

        public ICommand CancelCommand => new Command(() =>
        {
            // Any selection stays in place; the false answer is what tells the caller to ignore
            // it.
            Callback?.Invoke(false, this);
        });
    }
}
