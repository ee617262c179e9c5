/*
 * Walks the user through one modifier dialog for each requested sales-order line of a product, and
 * keeps only the lines the user confirms. RunWorkFlow copies AddSalesOrderDetailInfos into a
 * working list, which ExecuteFirstStep drains one head at a time by recursing from each dialog's
 * callback. InitializeFromAddInfo and FillProductModifierModel build each dialog's model from the
 * product's modifiers and their pages. Cancelled lines are removed from AddSalesOrderDetailInfos,
 * so that list holds the result once the workflow ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimera.Objects;
using Brimera.Objects.Models.ModelViews;
using JalvoVan.Models;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;

namespace JalvoVan.Views.Orders
{
    public class _SelectProductModifierViewModel : _WorkFlowViewModelBase
    {
        public _SelectProductModifierViewModel(IEnumerable<AddSalesOrderDetailInfo> addSalesOrderDetailInfos, Product product)
        {
            // The constructor copies the sequence, so removals made by the workflow do not change
            // the caller's collection.
            AddSalesOrderDetailInfos = new List<AddSalesOrderDetailInfo>(addSalesOrderDetailInfos);
            Product = product;
        }


        public Product Product { get; set; }
        public List<AddSalesOrderDetailInfo> AddSalesOrderDetailInfos { get; set; }

        public override void RunWorkFlow(Action<bool?> callback)
        {

            // This second copy is the working queue, while AddSalesOrderDetailInfos keeps only the
            // lines that survive.
            List<AddSalesOrderDetailInfo> processing = new List<AddSalesOrderDetailInfo>(AddSalesOrderDetailInfos);
            ExecuteFirstStep(callback, processing, Product);
        }

        public async void ExecuteFirstStep(Action<bool?> callback, List<AddSalesOrderDetailInfo> list, Product product)
        {
            AddSalesOrderDetailInfo addInfo = list.FirstOrDefault();
            // When the queue is empty, the workflow succeeds if any line was kept and cancels
            // otherwise. For example, three lines with the second cancelled end in FinalStep with
            // two lines, while all cancelled, or no lines at all, end in CancelStep.
            if (addInfo == null)
            {
                if (AddSalesOrderDetailInfos.Count > 0)
                    FinalStep(callback);
                else
                    CancelStep(callback);
                return;
            }
            // Each line handled here is flagged with ForceNewSalesOrderDetail before its dialog
            // opens.
            addInfo.ForceNewSalesOrderDetail = true;
            SalesOrderDetailModifierViewModel.DialogConfig config = new SalesOrderDetailModifierViewModel.DialogConfig();
            InitializeFromAddInfo(config, addInfo, product);
          

            await NavigationService.ShowDialogAsync<SalesOrderDetailModifierViewModel>(config, async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(true);
                // The line leaves the queue whatever the answer, so the recursion moves on to the
                // next line.
                list.Remove(addInfo);
                if (dialogResult ?? false)
                {
                    // A confirmed dialog writes its choices back through the dialog data's
                    // RecomputeAddInfo.
                    RecomputeAddInfo(vm.Data);
                }
                else
                {

                    // A null or false result drops the line from the kept list.
                    AddSalesOrderDetailInfos.Remove(addInfo);
                }
                ExecuteFirstStep(callback, list, Product);
            }, true);
        }

        internal void RecomputeAddInfo(SalesOrderDetailModifierViewModel.DialogConfig config)
        {
            config.RecomputeAddInfo();
        }

        /// <summary>
        /// Builds the dialog model for one line from the product name, the line's quantity and the
        /// detail it replaces, with one modifier level per usable product modifier.
        /// </summary>
        internal void InitializeFromAddInfo(SalesOrderDetailModifierViewModel.DialogConfig config, AddSalesOrderDetailInfo addInfo, Product product)
        {
            SalesOrderDetailWithModifierModel model = new SalesOrderDetailWithModifierModel();
            model.Name = product.Name;
            model.Qty = addInfo.Qty;
            model.AddInfo = addInfo;
            model.SalesOrderDetailId = addInfo.SalesOrderDetailIdToReplace;
            int lvl = 0;
            foreach (var modifier in product.ProductModifiers)
            {
                // Modifiers that allow no selection at either count get no level. Index counts
                // only the kept modifiers, so with modifiers A (GMaxSelCount 0), B and C, B gets 0
                // and C gets 1; FillProductModifierModel matches this Index against LevelInSet of
                // existing details.
                if (modifier.GMaxSelCount == 0)
                    continue;
                if (modifier.IMaxSelCount == 0)
                    continue;
                var pmm = new ProductModifierModel();
                pmm.Index = lvl;
                lvl++;
                pmm.Product = product;
                pmm.ProductModifier = modifier;
                pmm.Parent = model;
                // The level is attached to the parent before it is filled, because filling
                // refreshes the parent's total price.
                model.ProductModifierModels.Add(pmm);
                FillProductModifierModel(pmm);
            }
            config.Model = model;
        }

        /// <summary>
        /// Fills one modifier level with a detail for each distinct product on the modifier's page,
        /// then marks the level loaded and refreshes the parent.
        /// </summary>
        private void FillProductModifierModel(ProductModifierModel pmm)
        {
            List<ProductItem> productItems = ASProductItemManager.GetProductItems(pmm.ProductModifier.PageId);
            Dictionary<Guid, ProductItem> productItemByProductIds = new Dictionary<Guid, ProductItem>();
            // Items without a product are skipped, and when a product appears several times, only
            // the item with the lowest OrderingIndex is kept.
            foreach (var productItem in productItems.Where(it => it.ProductId.HasValue).OrderBy(it => it.OrderingIndex))
            {
                if (!productItemByProductIds.ContainsKey(productItem.ProductId.Value))
                {
                    productItemByProductIds.Add(productItem.ProductId.Value, productItem);
                }
            }

            foreach (var productItem in productItemByProductIds.Values)
            {
                if (productItem.ProductId.HasValue)
                {
                    Product product = ASProductManager.GetProductById(productItem.ProductId.Value);
                    ModifierSalesOrderDetailModel detail = new ModifierSalesOrderDetailModel();
                    detail.Name = product.Name;
                    // An existing line with details means the line is being edited: its previous
                    // choices at this level override the defaults, and the level counts as
                    // completed.
                    if (pmm.Parent != null && pmm.Parent.AddInfo.Details != null && pmm.Parent.AddInfo.Details.Count > 0)
                    {
                        // When editing, a non-zero extra price with no included quantity is added
                        // to the set price, the same as for a new line.
                        if (pmm.ProductModifier.ExtraUnitPrice != Decimal.Zero && pmm.ProductModifier.IncludingQty == 0)
                            detail.UnitPrice = product.SetUnitSellPrice + pmm.ProductModifier.ExtraUnitPrice;
                        else
                            detail.UnitPrice = product.SetUnitSellPrice;
                        var addInfo = pmm.Parent.AddInfo.Details.Where(it => it.LevelInSet == pmm.Index
                          && it.ProductId == product.ProductId).FirstOrDefault();
                        if (addInfo != null)
                        {
                            // The stored quantity is divided by the line quantity and rounded to a
                            // whole number away from zero; for example, 3 on a line of 2 gives
                            // 1.5, which becomes 2.
                            detail.Qty = Math.Round(addInfo.Qty / pmm.Parent.Qty, 0, MidpointRounding.AwayFromZero);
                            detail.UnitPrice = addInfo.UnitPrice;
                            detail.AddInfo = addInfo;
                            detail.DiscountValue = addInfo.DiscountValue;
                        }
                        pmm.IsCompleted = true;
                    }
                    else
                    {
                        // A new line adds the modifier's extra price only when it is non-zero and
                        // no quantity is included. For example, a set price of 2.00 plus an extra
                        // of 0.50 gives 2.50; otherwise the set price is used alone.
                        if (pmm.ProductModifier.ExtraUnitPrice != Decimal.Zero && pmm.ProductModifier.IncludingQty == 0)
                            detail.UnitPrice = product.SetUnitSellPrice + pmm.ProductModifier.ExtraUnitPrice;
                        else
                            detail.UnitPrice = product.SetUnitSellPrice;
                        // Inactive products start at quantity zero, and active ones start at the
                        // modifier's default quantity.
                        if (product.IsActive)
                            detail.Qty = (double)pmm.ProductModifier.IDefQty;
                        else
                            detail.Qty = 0;
                    }
                    detail.Product = product;
                    pmm.ModifierSalesOrderDetailModels.Add(detail);
                }
            }
            pmm.IsLoaded = true;
            pmm.Parent.RefreshTotalPrice();

            // The parent is notified once its first level has loaded.
            if (pmm.Index == 0)
                pmm.Parent.NotifyFirstLoaded();

            // The page name is copied onto the modifier only when the page is found.
            ProductPage pageInfo = ASProductPageManager.GetProductModifierPage(pmm.ProductModifier.PageId);
            if (pageInfo != null)
            {
                pmm.ProductModifier.PageName = pageInfo.Name;
            }

        }
    }


}
