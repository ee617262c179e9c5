/*
 * Keeps the line tree of an in-memory sales order and turns it into lists for display and bill
 * splitting. Root lines sit in the per-order dictionary returned by
 * SalesOrderDetailHelper.GetSalesOrderDetailDictionaryAsync, and child lines live in each line's
 * SalesOrderDetails array. Most edits change that tree in place and then call
 * ASSalesOrderManager.RefreshPropertiesOffline to recompute the order. Adding a product goes
 * through InternalAddProductToSalesOrderOfflineAsync, which either adds the quantity to a recent
 * matching line or builds a new line with its flags, tax, price, package contents and tax-part
 * children. Quantity and adjective changes edit an unsent line directly, but a sent line is
 * handled with copies and negative lines.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimera.Objects;
using Brimera.ApplicationObjects;
using JalvoVan.Services;
using System.Linq;
using JalvoVan.ViewModels.Base;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace JalvoVan.Models
{
    /// <summary>
    /// Every member is static. The only field is the order service, resolved in the static
    /// constructor, so all order state lives in the objects passed in and in the helper's
    /// dictionary.
    /// </summary>
    public static class ASSalesOrderDetailManager
    {
        private static IOrderService _OrderService;

        static ASSalesOrderDetailManager()
        {
            // Runs once, when the type is first touched, so the locator must already be able to
            // resolve IOrderService by then.
            _OrderService = ViewModelLocator.Resolve<IOrderService>();
        }

        /// <summary>
        /// Walks the line and all its descendants depth-first and adds every line whose ProductId
        /// matches. A parent is added before its children. A line that matches appears once for
        /// each path that reaches it, and the recursion depth equals the depth of the tree.
        /// </summary>
        private static void AddDeepSod(List<SalesOrderDetail> list, SalesOrderDetail sod, Guid productId)
        {
            if (sod.ProductId == productId)
            {
                list.Add(sod);
            }

            if (sod.SalesOrderDetails != null && sod.SalesOrderDetails.Length > 0)
            {
                foreach (var item in sod.SalesOrderDetails)
                {
                    AddDeepSod(list, item, productId);
                }
            }
        }

        /// <summary>
        /// Builds the flat row list a screen binds to. Root lines with the SPSet flag are emitted
        /// first, in input order, each followed by a special-offer row when it is discounted. Their
        /// children are moved into the level pass. Every other line goes through that pass: sorted
        /// by CreateDate, then emitted level by level from 0 to maxLevel, each with its offer,
        /// adjective and nested detail rows. Lines whose Level is negative or above maxLevel
        /// produce no rows at all.
        /// </summary>
        public static ObservableCollection<SalesOrderItem> GetSalesOrderItemsByLevel(IEnumerable<SalesOrderDetail> salesOrderDetails, int maxLevel, bool hideLevel = false, bool hideSetOrCompoElementDetail = false, bool hideSideDish = false)
        {
            var items = new ObservableCollection<SalesOrderItem>();
            var tempList = new List<SalesOrderDetail>(); //Local list to handle special cases (as set or spset) which must be at the top of the list.

            foreach (var item in salesOrderDetails)
            {
                if (item.HasTaxPartElementDetailFlag)
                {
                    continue; //Do nothing. This flag is useless for us.
                }

                if (item.IsCancelled)
                {
                    continue; //Do nothing. This flag is useless for us.
                }

                // The side-dish filter only looks at lines in the input sequence. Side-dish
                // children reached through an SPSet line or through AppendSalesOrderDetailItem are
                // still shown.
                if (hideSideDish && item.HasDetailSideDishFlag)
                {
                    continue;
                }

                // An SPSet line is shown at once, ahead of every level group and whatever its own
                // Level, because it never enters tempList.
                if (item.HasSPSetFlag)
                {
                    items.Add(new SalesOrderItem()
                    {
                        ProductId = item.ProductId,
                        Status = item.Status,
                        SendStatus = (ESendStatus)item.SendStatus,                       
                        Type = ESalesOrderItemType.PRODUCT,
                        SalesOrderLine = new SalesOrderLine(item)
                    });
                    // Any nonzero discount, positive or negative, adds a special-offer row
                    // directly under the product row.
                    if (item.DiscountValue != decimal.Zero)
                        items.Add(new SalesOrderItem()
                        {
                            Type = ESalesOrderItemType.SPECIAL_OFFER,
                            Status = item.Status,
                            SendStatus = (ESendStatus)item.SendStatus,
                            SalesOrderDetailSpecialOffer = new SalesOrderDetailSpecialOffer(item)
                        });

                    // With a null child array the lifted comparison is false, so the block is
                    // skipped without a null check.
                    if (item.SalesOrderDetails?.Length > 0)
                    {
                        // The product is read from the cache once per SPSet line. Its InternalCode
                        // becomes the ParentInformation of each child kept below, so the product
                        // must be in the cache.
                        var product = Appx.Instance.Ref.Products.ProductCache.GetInstance(item.ProductId);
                        foreach (var sodDetail in item.SalesOrderDetails)
                        {
                            if (sodDetail.HasTaxPartElementDetailFlag || sodDetail.IsCancelled)
                            {
                                continue;
                            }

                            if (hideSetOrCompoElementDetail && (sodDetail.HasSetElementDetailFlag || sodDetail.HasCompoElementDetailFlag))
                            {
                                continue;
                            }
                            // Writes onto the child model object itself, so the value stays on the
                            // line after this call returns.
                            sodDetail.ParentInformation = product.InternalCode;
                            // A kept SPSet child is not shown under its set row. It joins the
                            // level pass and appears among the lines of its own Level, in
                            // CreateDate order.
                            tempList.Add(sodDetail);
                        }
                    }
                }
                else
                {
                    tempList.Add(item);
                }
            }

            if (tempList != null && tempList.Count > 0)
            {
                // List.Sort is not stable, so lines that share a CreateDate may come out in either
                // order.
                tempList.Sort((x, y) => x.CreateDate.CompareTo(y.CreateDate));
                // The bound is inclusive, so maxLevel + 1 passes are made. Each pass scans the
                // whole list and picks the lines whose Level equals the pass number.
                for (int level = 0; level <= maxLevel; level++)
                {
                    // Level 0 never gets a header. Example: with maxLevel 2 and lines only at
                    // levels 0 and 2, the rows are the level-0 line, header 1, header 2, then the
                    // level-2 line. Empty levels still get their header.
                    if (level != 0 && !hideLevel)
                        items.Add(new SalesOrderItem()
                        {
                            Type = ESalesOrderItemType.LEVEL,                            
                            SalesOrderDetailLevel = new SalesOrderDetailLevel()
                            {
                                Level = level
                            }
                        });

                    foreach (var i in tempList)
                    {
                        if (i.Level == level)
                        {
                            items.Add(new SalesOrderItem()
                            {
                                ProductId = i.ProductId,
                                Status = i.Status,
                                SendStatus = (ESendStatus)i.SendStatus,                              
                                Type = ESalesOrderItemType.PRODUCT,
                                IsSetDetailElement = i.HasSetElementDetailFlag,
                                SalesOrderLine = new SalesOrderLine(i)
                            });
                            if (i.DiscountValue != decimal.Zero)
                            items.Add(new SalesOrderItem()
                            {
                                Type = ESalesOrderItemType.SPECIAL_OFFER,
                                Status = i.Status,
                                SendStatus = (ESendStatus)i.SendStatus,
                                SalesOrderDetailSpecialOffer = new SalesOrderDetailSpecialOffer(i)
                            });
                            // Adjective rows need both the flag and a non-null array. A flag
                            // without adjectives adds nothing.
                            if (i.HasContainsAdjectivesFlag && i.SalesOrderDetailAdjectives != null)
                            {
                                foreach (var adjective in i.SalesOrderDetailAdjectives)
                                    items.Add(new SalesOrderItem()
                                    {
                                        Type = ESalesOrderItemType.ADJECTIVE,
                                        Status = i.Status,
                                        SendStatus = (ESendStatus)i.SendStatus,
                                        SalesOrderDetailAdjective = adjective
                                    });
                            }

                            // Child rows follow the parent's own product, offer and adjective
                            // rows, so each line's subtree sits right under it.
                            AppendSalesOrderDetailItem(items, i, hideSetOrCompoElementDetail);
                        }
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Adds DETAIL rows for the children of a line, then recurses into each child. Nothing is
        /// added unless the line has the ContainsDetails flag and a non-null child array. For set
        /// and SPSet lines the children are ordered by LevelInSet; OrderBy keeps ties in array
        /// order. Other parents keep array order. Each row takes Status and SendStatus from its
        /// direct parent, and SalesOrderDetailItem is built from the child and the parent's Qty.
        /// </summary>
        private static void AppendSalesOrderDetailItem(ObservableCollection<SalesOrderItem> list, SalesOrderDetail sod, bool hideSetOrCompoElementDetail = false)
        {
            IEnumerable<SalesOrderDetail> orderedSodDetails = sod.SalesOrderDetails;
            //По идее сюда попадают СП-наборы и обычные наборы, поэтому вне зависимости какой набор
            // производим сортировку сОУТДетейлов по свойству LevelInSet.
            if (sod.HasContainsDetailsFlag)
            {
                if (sod.SalesOrderDetails != null)
                {
                    if (sod.HasSetFlag || sod.HasSPSetFlag)
                    {
                        orderedSodDetails = sod.SalesOrderDetails.OrderBy(it => it.LevelInSet);
                    }

                    // Children are not checked for IsCancelled here, unlike the checks in
                    // GetSalesOrderItemsByLevel, so cancelled children still get rows.
                    foreach (var item in orderedSodDetails)
                    {
                        if (item.HasTaxPartElementDetailFlag)
                        {
                            continue; //Do nothing. This flag is useless for us.
                        }

                        if (hideSetOrCompoElementDetail && (item.HasSetElementDetailFlag || item.HasCompoElementDetailFlag))
                        {
                            continue;
                        }

                        // Status and SendStatus come from sod, the direct parent, not from the
                        // child. At deeper levels that parent is itself a child line.
                        var detailItem = new SalesOrderItem()
                        {
                            ProductId = item.ProductId,
                            Status = sod.Status,
                            SendStatus = (ESendStatus)sod.SendStatus,                          
                            Type = ESalesOrderItemType.DETAIL,
                            SalesOrderDetailItem = new SalesOrderDetailItem(item, sod.Qty),
                        };

                        list.Add(detailItem);
                        if (item.DiscountValue != decimal.Zero)
                            list.Add(new SalesOrderItem()
                            {
                                Type = ESalesOrderItemType.SPECIAL_OFFER,
                                Status = sod.Status,
                                SendStatus = (ESendStatus)sod.SendStatus,
                                SalesOrderDetailSpecialOffer = new SalesOrderDetailSpecialOffer(item)
                            });
                        if (item.HasContainsAdjectivesFlag && item.SalesOrderDetailAdjectives != null)
                        {
                            foreach (var adjective in item.SalesOrderDetailAdjectives)
                                list.Add(new SalesOrderItem()
                                {
                                    Type = ESalesOrderItemType.ADJECTIVE,
                                    Status = sod.Status,
                                    SendStatus = (ESendStatus)sod.SendStatus,
                                    SalesOrderDetailAdjective = adjective
                                });
                        }

                        // The recursive call omits hideSetOrCompoElementDetail, so it takes the
                        // default false. Set and compo element children two or more levels down
                        // are listed even when hiding was asked for.
                        AppendSalesOrderDetailItem(list, item);

                    }
                }
            }
        }

        /// <summary>
        /// Orders lines for bill splitting. Root SPSet lines come first in input order, and
        /// cancelled ones are kept among them. All other lines follow sorted by CreateDate, with
        /// cancelled ones dropped. When includeZeros is false, zero-total lines are pruned, and a
        /// line with children gets its child array replaced by a flat list of its nonzero
        /// descendants. That replacement is made on the caller's objects, so the tree below each
        /// kept line becomes one level deep afterwards.
        /// </summary>
        public static List<SalesOrderDetail> GetSalesOrderDetailsForSplit(IEnumerable<SalesOrderDetail> salesOrderDetails, bool includeZeros)
        {
            var sw = new Stopwatch();
            sw.Start();

            var list = new List<SalesOrderDetail>();
            var tempList = new List<SalesOrderDetail>(); //Local list to handle special cases (as set or spset) which must be at the top of the list.

            foreach (var item in salesOrderDetails)
            {
                if (item.HasSPSetFlag)
                {
                    list.Add(item);
                }
                else
                {
                    tempList.Add(item);
                }
            }

            if (tempList != null && tempList.Count > 0)
            {
                tempList.Sort((x, y) => x.CreateDate.CompareTo(y.CreateDate));
                foreach (var sod in tempList)
                {
                    if (sod.IsCancelled)
                    {
                        continue;
                    }

                    list.Add(sod);
                }
            }

            if (!includeZeros)
            {
                // The loop walks a copy because list.Remove runs inside it, and changing a List
                // while enumerating it directly throws.
                foreach (var sod in list.ToArray())
                {
                    if (sod.SalesOrderDetails != null && sod.SalesOrderDetails.Length > 0)
                    {
                        var subItems = new List<SalesOrderDetail>();
                        // Collects every descendant, grandchildren included, parent before child.
                        PopulateList(sod.SalesOrderDetails, subItems);
                        foreach (var sSod in subItems.ToArray())
                        {
                            if (sSod.TotalDue == decimal.Zero)
                            {
                                subItems.Remove(sSod);
                            }
                        }

                        if (subItems.Count > 0)
                        {
                            // Example: line A (TotalDue 0) with child B (0) and grandchild C
                            // (5.00) ends with SalesOrderDetails = [C] and stays in the list. Only
                            // when no descendant has a nonzero total does A's own TotalDue decide
                            // whether A is removed.
                            sod.SalesOrderDetails = subItems.ToArray();
                        }
                        else
                        {
                            if (sod.TotalDue == decimal.Zero)
                                list.Remove(sod);
                        }
                    }
                    else
                    {
                        if (sod.TotalDue == decimal.Zero)
                            list.Remove(sod);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Appends each line and then its descendants, depth-first. A null source adds nothing, and
        /// an empty array simply loops zero times.
        /// </summary>
        private static void PopulateList(IEnumerable<SalesOrderDetail> sourceList, List<SalesOrderDetail> targetList)
        {
            if (sourceList != null)
            {
                foreach (var item in sourceList)
                {
                    targetList.Add(item);

                    if (item.SalesOrderDetails != null)
                        PopulateList(item.SalesOrderDetails, targetList);
                }
            }
        }

        /// <summary>
        /// Turns lines into split items. A non-SPSet line with a whole-number Qty yields one item
        /// of Qty 1 per unit, each priced OverallTotalDue divided by the unit count; any other line
        /// yields a single item with its full Qty and total. Example: Qty 3 and 9.00 give three
        /// items at 3.00. The share is not rounded, so 10.00 over 3 gives 3.3333… per item.
        /// </summary>
        internal static List<SalesOrderDetailSplitItem> GetSalesOrderDetailSplitItems(List<SalesOrderDetail> salesOrderDetails)
        {
            var sw = new Stopwatch();
            sw.Start();

            var items = new List<SalesOrderDetailSplitItem>();
            foreach (var item in salesOrderDetails)
            {
                // The cast truncates toward zero, and comparing it with the double Qty tells whole
                // quantities apart. Qty 0 passes this test but makes no items: it goes to the
                // negative branch, where the count is zero.
                var wholeQty = (int)item.Qty;
                if ((wholeQty == item.Qty) && !item.HasSPSetFlag)
                {
                    if (wholeQty > 0)
                    {
                        for (var i = 0; i < (int)item.Qty; i++)
                        {
                            items.Add(new SalesOrderDetailSplitItem { SalesOrderDetailId = item.SalesOrderDetailId, Qty = 1d, Name = item.ToDeepNameString("\n", false, false), Price = item.OverallTotalDue / wholeQty });
                        }
                    }
                    else
                    {
                        // Negative whole quantities also become one item per unit. Example: Qty -2
                        // and -6.00 give two items of Qty 1 at -3.00 each, because the divisor is
                        // the absolute count and the total keeps its sign.
                        var wholeQtyValue = Math.Abs(wholeQty);
                        for (var i = 0; i < wholeQtyValue; i++)
                        {
                            items.Add(new SalesOrderDetailSplitItem { SalesOrderDetailId = item.SalesOrderDetailId, Qty = 1d, Name = item.ToDeepNameString("\n", false, false), Price = item.OverallTotalDue / wholeQtyValue });
                        }
                    }
                }
                else
                {
                    items.Add(new SalesOrderDetailSplitItem { SalesOrderDetailId = item.SalesOrderDetailId, Qty = item.Qty, Name = item.ToDeepNameString("\n", false, false), Price = item.OverallTotalDue });
                }
            }
            return items;
        }

        /// <summary>
        /// Builds the cash-in split list. It first runs the lines through
        /// GetSalesOrderDetailsForSplit without zeros, so cancelled non-SPSet lines and zero totals
        /// drop out and the caller's child arrays are flattened. Unlike
        /// GetSalesOrderDetailSplitItems, SPSet lines are split per unit too. Each name starts with
        /// the unit: 1, -1, or the fractional Qty for lines that are not whole, such as "1.5 …".
        /// </summary>
        internal static List<CashInSplitItem> GetCashInSplitItems(List<SalesOrderDetail> salesOrderDetails)
        {
            var sw = new Stopwatch();
            sw.Start();

            var tmp = GetSalesOrderDetailsForSplit(salesOrderDetails, false);
            var items = new List<CashInSplitItem>();
            foreach (var item in tmp)
            {
                var wholeQty = (int)item.Qty;
                if (wholeQty == item.Qty)
                {
                    if (wholeQty > 0)
                    {
                        for (var i = 0; i < (int)item.Qty; i++)
                        {
                            // Example: Qty 2 with 7.00 gives two items named "1 " plus the deep
                            // name, each at 3.50. The id is stored as a string.
                            items.Add(new CashInSplitItem { SalesOrderDetailId = item.SalesOrderDetailId.ToString(), Name = string.Format("{0} {1}", 1, item.ToDeepNameString("\n", false, false)), Price = item.OverallTotalDue / wholeQty });
                        }
                    }
                    else
                    {
                        var wholeQtyValue = Math.Abs(wholeQty);
                        for (var i = 0; i < wholeQtyValue; i++)
                        {
                            items.Add(new CashInSplitItem { SalesOrderDetailId = item.SalesOrderDetailId.ToString(), Name = string.Format("{0} {1}", -1, item.ToDeepNameString("\n", false, false)), Price = item.OverallTotalDue / wholeQtyValue });
                        }
                    }
                }
                else
                {
                    items.Add(new CashInSplitItem { SalesOrderDetailId = item.SalesOrderDetailId.ToString(), Name = string.Format("{0} {1}", item.Qty, item.ToDeepNameString("\n", false, false)), Price = item.OverallTotalDue });
                }
            }
            return items;
        }

        /// <summary>
        /// Splits an amount into splitCount items named "(1 / n)". Every item but the last gets
        /// total / splitCount rounded to cents, away from zero, and the last gets what is left.
        /// Example: 10.00 in 3 gives 3.33, 3.33 and 3.34. If the last item differs from the others
        /// by more than one cent, cents are moved one at a time until it is close. The list is
        /// returned sorted by ascending price. A splitCount of zero or less returns an empty list.
        /// </summary>
        internal static List<CashInSplitItem> GetCashInSplitItems(string baseName, decimal total, int splitCount)
        {
            var list = new List<CashInSplitItem>();
            if (splitCount > 0)
            {
                var roundedOriginalPrice = Math.Round(total / splitCount, 2, MidpointRounding.AwayFromZero);
                var remainder = total;

                // The starting value is never used for the check below: the loop always reaches i
                // == splitCount - 1 when splitCount > 0 and overwrites it there.
                decimal realRemainder = splitCount;
                for (int i = 0; i < splitCount; i++)
                {
                    if (i == splitCount - 1)
                    {
                        realRemainder = roundedOriginalPrice - remainder;
                        list.Add(new CashInSplitItem { Name = string.Format("{0} (1 / {1})", baseName, splitCount), Price = remainder });
                    }
                    else
                    {
                        list.Add(new CashInSplitItem { Name = string.Format("{0} (1 / {1})", baseName, splitCount), Price = roundedOriginalPrice });
                        remainder -= roundedOriginalPrice;
                    }
                }

                // Positive gap: the last item came out more than a cent below the rounded share.
                // Example: 1.00 in 6 gives five items at 0.17 and a last item at 0.15, a gap of
                // 0.02. The first step takes 0.01 from item one and gives it to the last (0.16);
                // the second step does the same and the last reaches 0.17, which stops the loop.
                // The result is 0.16, 0.16 and four items at 0.17, summing to 1.00.
                if (realRemainder > 0.01M)
                {
                    foreach (var price in list)
                    {
                        price.Price -= 0.01M;
                        list[splitCount - 1].Price += 0.01M;
                        if (list[splitCount - 1].Price >= roundedOriginalPrice)
                        {
                            break;
                        }
                    }
                }
                else if (realRemainder < -0.01M)
                {
                    foreach (var price in list)
                    {
                        price.Price += 0.01M;
                        list[splitCount - 1].Price -= 0.01M;
                        if (list[splitCount - 1].Price <= roundedOriginalPrice)
                        {
                            break;
                        }
                    }
                }

                // Sorting moves the cheapest shares to the front, so after an adjustment the last
                // item is not necessarily the one that took the remainder.
                list = list.OrderBy(it => it.Price).ToList();
            }
            return list;
        }

        #region 
        /// <summary>
        /// Loads the order's root lines ordered by OrderDate and shows them up to the order's
        /// LevelCount. GetSalesOrderItemsByLevel sorts non-SPSet lines again by CreateDate, so this
        /// ordering only decides the order of the SPSet rows at the top.
        /// </summary>
        public static async Task<ObservableCollection<SalesOrderItem>> GetSalesOrderItemsByLevels(SalesOrder salesOrder)
        {
            var list = new ObservableCollection<SalesOrderItem>();
            var salesOrderDetails = (await GetSalesOrderDetailsAsync(salesOrder)).OrderBy(sod => sod.OrderDate);
            return GetSalesOrderItemsByLevel(salesOrderDetails, salesOrder.LevelCount);
        }

        /// <summary>
        /// Returns the dictionary's Values, meaning only root lines. Children are reached through
        /// each line's SalesOrderDetails.
        /// </summary>
        public static async Task<IEnumerable<SalesOrderDetail>> GetSalesOrderDetailsAsync(SalesOrder salesOrder)
        {
            var items = await SalesOrderDetailHelper.GetSalesOrderDetailDictionaryAsync(salesOrder);
            return items.Values;
        }
        #endregion
        #region
        /// <summary>
        /// Flattens the tree depth-first, each line followed at once by all its descendants, so a
        /// parent always comes before its children. Every level of recursion builds its own list,
        /// which is then copied into the caller's list.
        /// </summary>
        public static IEnumerable<SalesOrderDetail> GetLinearSalesOrderDetails(IEnumerable<SalesOrderDetail> salesOrderDetails)
        {
            var list = new List<SalesOrderDetail>();
            foreach (var item in salesOrderDetails)
            {
                list.Add(item);
                if (item.SalesOrderDetails != null && item.SalesOrderDetails.Length > 0)
                    list.AddRange(GetLinearSalesOrderDetails(item.SalesOrderDetails));
            }
            return list;
        }
        /// <summary>
        /// Same flattening, starting from the order's root-line dictionary.
        /// </summary>
        public static async Task<IEnumerable<SalesOrderDetail>> GetLinearSalesOrderDetails(SalesOrder salesOrder)
        {
            var items = await SalesOrderDetailHelper.GetSalesOrderDetailDictionaryAsync(salesOrder);
            return GetLinearSalesOrderDetails(items.Values);
        }
        #endregion
        #region
        /// <summary>
        /// Puts the given line into the root dictionary under its id, replacing any entry with that
        /// id. Being async void, it hands no task back to the caller.
        /// </summary>
        private static async void RefreshInSalesOrderDetailDictionary(SalesOrder salesOrder, SalesOrderDetail rootSalesOrderDetail)
        {
            var items = await SalesOrderDetailHelper.GetSalesOrderDetailDictionaryAsync(salesOrder);
            if (items.ContainsKey(rootSalesOrderDetail.SalesOrderDetailId))
            {
                items[rootSalesOrderDetail.SalesOrderDetailId] = rootSalesOrderDetail;
            }
            else
            {
                items.Add(rootSalesOrderDetail.SalesOrderDetailId, rootSalesOrderDetail);
            }
        }

        /// <summary>
        /// Removes a root line from the order's dictionary by id. Children of other lines are not
        /// in the dictionary, so their ids are not touched here.
        /// </summary>
        private static async void RemoveFromSalesOrderDetailDictionaryAsync(SalesOrder salesOrder, Guid salesOrderDetailId)
        {
            var items = await SalesOrderDetailHelper.GetSalesOrderDetailDictionaryAsync(salesOrder);
            items.Remove(salesOrderDetailId);
        }
        #endregion
        /// <summary>
        /// Replaces the line's modifiers with the given strings, numbered from 1. With no strings,
        /// the existing modifiers stay as they are. In every case the line is marked customized and
        /// the ContainsAdjectives bit (16) of ItemsCount is set, and then its computed values are refreshed.
        /// </summary>
        private static void InternalAddAdjectivesToSalesOrderDetail(SalesOrderDetail salesOrderDetail, string[] adjectives)
        {
            if (adjectives != null && adjectives.Length > 0)
            {
                int i = 1;
                var sodaList = new List<SalesOrderDetailAdjective>();
                foreach (var adjString in adjectives)
                {
                    SalesOrderDetailAdjective soda = new SalesOrderDetailAdjective()
                    {
                        SalesOrderDetailAdjectiveId = Guid.NewGuid(),
                        SalesOrderDetailId = salesOrderDetail.SalesOrderDetailId,
                        Index = i,
                        Qty = 1,
                        Name = adjString,		
                    };
                    sodaList.Add(soda);
                    i++;
                }
                salesOrderDetail.SalesOrderDetailAdjectives = sodaList.ToArray();
            }

            salesOrderDetail.IsCustomized = true;
            // OR sets the ContainsAdjectives bit and leaves the other ItemsCount bits as they were.
            // It is set even when no adjectives were given.
            salesOrderDetail.ItemsCount |= SalesOrderDetailContainsFlags.ContainsAdjectives;
            // The refresh runs after the flag change, so computed values are worked out with the
            // ContainsAdjectives bit already set.
            SalesOrderDetailHelper.RefreshProperties(salesOrderDetail);
        }

        #region AddProductToSalesOrder Utilities
        /// <summary>
        /// Turns a line and its whole subtree into an AddSalesOrderDetailInfo tree that
        /// AddProductsToSalesOrder can replay. Every child, tax-part children included, becomes an
        /// entry in Details, in array order.
        /// </summary>
        public static AddSalesOrderDetailInfo ConvertToAddInfos(SalesOrderDetail salesOrderDetail)
        {
            var addInfo = GetAddInfo(salesOrderDetail);
            if (salesOrderDetail.SalesOrderDetails != null)
            {
                foreach (var sodDetail in salesOrderDetail.SalesOrderDetails)
                {
                    addInfo.Details.Add(ConvertToAddInfos(sodDetail));
                }
            }

            return addInfo;
        }

        /// <summary>
        /// Copies the fields needed to re-add a line. Every adjective name is joined with line
        /// breaks into Adjective1 alone, so a replay gives the new line one adjective whose name
        /// holds all of them. ForceNewSalesOrderDetail stops the new line from merging into an
        /// existing one. SalesOrderDetailIdToReplace is set to the line's own id, so
        /// AddProductsToSalesOrder first sets the old line to quantity 0 before adding its copy.
        /// </summary>
        public static AddSalesOrderDetailInfo GetAddInfo(SalesOrderDetail salesOrderDetail)
        {
            var addInfo = new AddSalesOrderDetailInfo();
            addInfo.Level = salesOrderDetail.Level;
            addInfo.ParentSalesOrderDetailId = salesOrderDetail.ParentSalesOrderDetailId;
            addInfo.PriceType = salesOrderDetail.PriceType;
            addInfo.LevelInSet = salesOrderDetail.LevelInSet;
            if (salesOrderDetail.SalesOrderDetailAdjectives != null)
                addInfo.Adjective1 = string.Join("\n", salesOrderDetail.SalesOrderDetailAdjectives.Select(it => it.Name).ToArray());

            addInfo.ForceNewSalesOrderDetail = true;
            addInfo.GuestName = salesOrderDetail.AffectedGuestName;
            addInfo.ProductConfigurationId = salesOrderDetail.ProductConfigurationId;
            // Only the detail-type bits of ItemsCount are kept, which tells a set, compo,
            // side-dish or package element apart from a plain line.
            addInfo.DetailType = salesOrderDetail.ItemsCount & SalesOrderDetail.DETAIL_TYPE_MASK;
            addInfo.ProductId = salesOrderDetail.ProductId;
            addInfo.Qty = salesOrderDetail.Qty;
            addInfo.SalesOrderDetailIdToReplace = salesOrderDetail.SalesOrderDetailId;
            addInfo.UnitPrice = salesOrderDetail.UnitPrice;
            addInfo.DiscountPercentInfo = salesOrderDetail.DiscountPercentInfo;
            addInfo.DiscountValue = salesOrderDetail.DiscountValue;
            addInfo.IsFree = salesOrderDetail.IsFree;
            return addInfo;
        }
        #endregion
        #region AddProductToSalesOrder
        //Calls AddProductToSalesOrderOfflineAsync()
        private static Task<SalesOrderDetailResult> GetTaskAddProductToSalesOrderAsync(SalesOrder salesOrder, Product product, Guid? productConfigurationId, double qty, int priceType, decimal unitPrice, int salesOrderDetailLevel, string guestName, string adjective1, string adjective2, string adjective3)
        {
            // A quantity of 0 is turned into 1. The product's AffectedLevel wins over the caller's
            // level when it has a value, and no parent is given, so the line is added at the top
            // level.
            return AddProductToSalesOrderOfflineAsync(salesOrder, product.ProductId, unitPrice, productConfigurationId, priceType, qty == 0 ? 1 : qty, product.AffectedLevel.GetValueOrDefault(salesOrderDetailLevel), guestName, adjective1, adjective2, adjective3,null);
        }
        /// <summary>
        /// Reads Name from all three adjective objects, so each of them must be non-null even when
        /// unused.
        /// </summary>
        public static Task<SalesOrderDetailResult> GetTaskAddProductToSalesOrderAsync(SalesOrder salesOrder, int salesOrderDetailLevel, AddingSalesOrderDetailInfo AddingSalesOrderDetailInfo)
            => GetTaskAddProductToSalesOrderAsync(salesOrder, AddingSalesOrderDetailInfo.Product, AddingSalesOrderDetailInfo.ProductConfigurationId, AddingSalesOrderDetailInfo.Qty, AddingSalesOrderDetailInfo.PriceType, AddingSalesOrderDetailInfo.UnitPrice, salesOrderDetailLevel, AddingSalesOrderDetailInfo.GuestName, AddingSalesOrderDetailInfo.Adjective1.Name, AddingSalesOrderDetailInfo.Adjective2.Name, AddingSalesOrderDetailInfo.Adjective3.Name);

        //Calls AddDetailToSalesOrderDetail()
        private static Task<SalesOrderDetailResult> GetTaskAddDetailToSalesOrderDetailAsync(SalesOrder salesOrder, SalesOrderDetail parentSalesOrderDetail, SalesOrderDetail rootSalesOrderDetail, int salesOrderDetailLevel, int detailType, int productSetPageIndex, bool replaceExistingDetail, AddingSalesOrderDetailInfo AddingSalesOrderDetailInfo)
            => GetTaskAddDetailToSalesOrderDetailAsync(salesOrder, parentSalesOrderDetail, rootSalesOrderDetail, AddingSalesOrderDetailInfo.Product, detailType, AddingSalesOrderDetailInfo.UnitPrice, AddingSalesOrderDetailInfo.ProductConfigurationId, AddingSalesOrderDetailInfo.PriceType, AddingSalesOrderDetailInfo.Qty, salesOrderDetailLevel, productSetPageIndex, replaceExistingDetail, AddingSalesOrderDetailInfo.GuestName, AddingSalesOrderDetailInfo.Adjective1.Name, AddingSalesOrderDetailInfo.Adjective2.Name, AddingSalesOrderDetailInfo.Adjective3.Name);

        //Calls AddDetailToSalesOrderDetail()
        private static Task<SalesOrderDetailResult> GetTaskAddDetailToSalesOrderDetailAsync(SalesOrder salesOrder, SalesOrderDetail parentSalesOrderDetail, SalesOrderDetail rootSalesOrderDetail, Product product, int detailType, decimal unitPrice, Guid? productConfigurationId, int priceType, double qty, int salesOrderDetailLevel, int productSetPageIndex, bool replaceExistingDetail, string guestName, string adjective1, string adjective2, string adjective3)
        {
            // Unlike the product path above, the quantity is passed on unchanged, with no 0 to 1
            // rule. The product's AffectedLevel again wins over the given level.
            return AddDetailToSalesOrderDetail(salesOrder, parentSalesOrderDetail, rootSalesOrderDetail, product.ProductId, detailType, unitPrice, productConfigurationId, priceType, qty, product.AffectedLevel.GetValueOrDefault(salesOrderDetailLevel), productSetPageIndex, replaceExistingDetail, guestName, adjective1, adjective2, adjective3);
        }
        /// <summary>
        /// Adds a product line through the shared internal routine, then applies up to three
        /// adjectives. The parent is looked up only among root lines. An id of a nested line, or an
        /// unknown id, leaves the parent null, so the new line goes to the top level while the info
        /// still carries that id. Whether a matching line may absorb the quantity depends on the
        /// SalesOrderDetailDistinct option: when it is true, a new line is always made.
        /// </summary>
        public static async Task<SalesOrderDetailResult> AddProductToSalesOrderOfflineAsync(SalesOrder salesOrder,
                                                                                            Guid productId,
                                                                                            decimal unitPrice,
                                                                                            Guid? productConfigurationId,
                                                                                            int priceType,
                                                                                            double qty,
                                                                                            int level,
                                                                                            string guestName,
                                                                                            string adjective1, string adjective2, string adjective3,
                                                                                            Guid? parentSalesOrderDetailId)
        {
            bool isLineMode = ASPrimarySystemConfigurationStateManager.GetSalesTypeOptionsManager().SalesTypeOptions.IsLineMode;
            var dic = await SalesOrderDetailHelper.GetSalesOrderDetailDictionaryAsync(salesOrder);
            SalesOrderDetail parentSalesOrderDetail = null;
            if (parentSalesOrderDetailId != null && dic.ContainsKey(parentSalesOrderDetailId.Value))
                parentSalesOrderDetail = dic[parentSalesOrderDetailId.Value];

            // The reference to the order's dictionary is taken before the await below and shared
            // with the internal routine, which reads the same dictionary again.
            var internalResult = await InternalAddProductToSalesOrderOfflineAsync(new AddSalesOrderDetailInfo()
            {
                ProductId = productId,
                UnitPrice = unitPrice,
                ProductConfigurationId = productConfigurationId,
                ForceNewSalesOrderDetail = ASPrimarySystemConfigurationStateManager.GetSalesTypeOptionsManager().SalesTypeOptions.SalesOrderDetailDistinct,
                PriceType = priceType,
                Qty = qty,
                Level = level,
                GuestName = guestName,
                DetailType = SalesOrderDetail.DETAIL_TYPE_MASK & 0,
                ParentSalesOrderDetailId = parentSalesOrderDetailId,
                Adjective1 = adjective1,
                Adjective2 = adjective2,
                Adjective3 = adjective3,
            }, salesOrder, ASPosMachineManager.GetCurrent().Name, ASUserManager.GetCurrentUserLogin(), isLineMode, parentSalesOrderDetail, null);

            // On the merge path the result is the existing line that absorbed the quantity, so its
            // adjectives are replaced by these and it is marked customized.
            if (!string.IsNullOrEmpty(adjective1) || !string.IsNullOrEmpty(adjective2) || !string.IsNullOrEmpty(adjective3))
            {
                var adjectives = new List<string>();
                if (!string.IsNullOrEmpty(adjective1))
                    adjectives.Add(adjective1);
                if (!string.IsNullOrEmpty(adjective2))
                    adjectives.Add(adjective2);
                if (!string.IsNullOrEmpty(adjective3))
                    adjectives.Add(adjective3);

                // Empty or null strings are skipped and the rest keep their order, so adjective1
                // and adjective3 alone become indices 1 and 2.
                InternalAddAdjectivesToSalesOrderDetail(internalResult.SalesOrderDetail, adjectives.ToArray());

            }

            // RootSalesOrderDetail here is the added or merged line itself, not the root that the
            // internal routine returned.
            return new SalesOrderDetailResult
            {
                SalesOrder = salesOrder,
                RootSalesOrderDetail = internalResult.SalesOrderDetail
            };
        }

        // Returns the most recent sod of the given level to use as the new sod parent
        private static SalesOrderDetail GetLastSodOfTargetLevel(IEnumerable<SalesOrderDetail> salesOrderDetails, int targetLevel, SalesOrderDetail parentSalesOrderDetail, int detailType)
        {
            // With a parent, the candidates are its children at the target level and the one with
            // the latest CreateDate wins. Without a parent, the candidates are the root lines at
            // that level and the latest OrderDate wins.
            SalesOrderDetail lastSalesOrderDetail = null;

            var lastCreatedDate = DateTime.MinValue;
            if (parentSalesOrderDetail != null)
            {
                if (parentSalesOrderDetail.SalesOrderDetails != null && parentSalesOrderDetail.SalesOrderDetails.Length > 0)
                {
                    var maxSods = parentSalesOrderDetail.SalesOrderDetails.Where(sod => sod.Level == targetLevel).OrderByDescending(sod => sod.CreateDate);
                    if (maxSods.Count() > 0)
                        lastSalesOrderDetail = maxSods.FirstOrDefault();
                }
            }
            else
            {
                foreach (var sod in salesOrderDetails)
                {
                    // The comparison is strict, so among equal OrderDates the first one met is
                    // kept. A line whose OrderDate is DateTime.MinValue is never picked.
                    if ((!sod.ParentSalesOrderDetailId.HasValue) && sod.Level == targetLevel && sod.OrderDate > lastCreatedDate)
                    {
                        lastCreatedDate = sod.OrderDate;
                        lastSalesOrderDetail = sod;
                    }
                }
            }

            // For side-dish and compo details, the choice made above is dropped. The parent's last
            // child is taken whatever its level, which is the one added most recently, since new
            // children are appended at the end.
            if (detailType == SalesOrderDetail.ITEMS_COUNT_IS_ELEMENT_DETAIL_SIDE_DISH && parentSalesOrderDetail != null && parentSalesOrderDetail.SalesOrderDetails != null && parentSalesOrderDetail.SalesOrderDetails.Length > 0)
            {
                lastSalesOrderDetail = parentSalesOrderDetail.SalesOrderDetails[parentSalesOrderDetail.SalesOrderDetails.Length - 1];
            }
            else if (detailType == SalesOrderDetail.ITEMS_COUNT_IS_ELEMENT_DETAIL_COMPO && parentSalesOrderDetail != null && parentSalesOrderDetail.SalesOrderDetails != null && parentSalesOrderDetail.SalesOrderDetails.Length > 0)
            {
                lastSalesOrderDetail = parentSalesOrderDetail.SalesOrderDetails[parentSalesOrderDetail.SalesOrderDetails.Length - 1];
            }

            // A cancelled or cancelling candidate makes the result null. No earlier line is tried
            // in its place, so the caller creates a new line.
            if (lastSalesOrderDetail != null && (lastSalesOrderDetail.IsCancelled || lastSalesOrderDetail.CancelledSalesOrderDetailId.HasValue))
                lastSalesOrderDetail = null;

            return lastSalesOrderDetail;
        }

        /// <summary>
        /// Either adds the quantity to a recent matching line or creates a new one. The new line is
        /// attached under a parent or stored as a root, gets its type flags, tax, price and
        /// discount, and is expanded into child lines when it is a package. It is then split into
        /// tax parts for each extra rate the product defines. Both paths end by refreshing the root
        /// line and the order and clearing NextLevelToSend.
        /// </summary>
        private static async Task<SalesOrderDetailResult> InternalAddProductToSalesOrderOfflineAsync(AddSalesOrderDetailInfo addInfo, SalesOrder salesOrder, string posMachineName,  string orderUserLogin, bool isLineMode, SalesOrderDetail parentSalesOrderDetail, SalesOrderDetail rootSalesOrderDetail)
        {
            var result = new SalesOrderDetailResult()
            {
                RootSalesOrderDetail = rootSalesOrderDetail,
                SalesOrder = salesOrder,
            };
      
            string internalOrderLogin = orderUserLogin ?? salesOrder.ActualUserLogin;

            SalesOrderDetail lastSalesOrderDetail = null;
            // One timestamp is taken for the whole call, so CreateDate, OrderDate and ModifiedDate
            // of the new line and its parents agree.
            var now = SystemConfig.ServerDateTimeNow;
            var dic = await SalesOrderDetailHelper.GetSalesOrderDetailDictionaryAsync(salesOrder);
            // dic.Count counts root lines only, so in an order with no root line no merge is
            // looked for, even under a given parent.
            if (dic.Count >= 1 && !addInfo.ForceNewSalesOrderDetail)
            {
                lastSalesOrderDetail = GetLastSodOfTargetLevel(dic.Values, addInfo.Level, parentSalesOrderDetail, addInfo.DetailType);
            }

            // Merge rules: the candidate must be uncustomized, entered by the order's current edit
            // user, not sent and at Status 0 or below, with no manual price change. It must also
            // match the product, unit price, configuration, price type, LevelInSet and guest name.
            // Example: the same product at the same price added twice at level 1 leaves one line
            // of Qty 2. A line split into tax parts has IsUnitPriceChanged set, so it never takes
            // part in a merge.
            if (lastSalesOrderDetail != null && !lastSalesOrderDetail.IsCustomized && lastSalesOrderDetail.OrderUserLogin == salesOrder.EditUserLogin && lastSalesOrderDetail.SendStatus <= 0 && lastSalesOrderDetail.Status <= 0 && !lastSalesOrderDetail.IsUnitPriceChanged && lastSalesOrderDetail.ProductId == addInfo.ProductId && lastSalesOrderDetail.UnitPrice == addInfo.UnitPrice && lastSalesOrderDetail.ProductConfigurationId == addInfo.ProductConfigurationId && lastSalesOrderDetail.PriceType == addInfo.PriceType && lastSalesOrderDetail.LevelInSet == addInfo.LevelInSet && lastSalesOrderDetail.AffectedGuestName == addInfo.GuestName)
            {
                // Only the line's own Qty changes here. Its child lines, including tax parts, keep
                // their quantities.
                lastSalesOrderDetail.Qty += addInfo.Qty;
                SalesOrderDetailHelper.RefreshProperties(lastSalesOrderDetail);

                lastSalesOrderDetail.xModifiedDate = SystemConfig.ServerDateTimeNow;

                salesOrder.Status = ESalesStatus.BEING_PREPARED;
                // CashInStatus is moved to IN_PROGRESS only when it compares at or above NONE.
                // Lower values are left alone.
                if (salesOrder.CashInStatus >= ECashInStatus.NONE)
                    salesOrder.CashInStatus = ECashInStatus.IN_PROGRESS;

                result.SalesOrderDetail = lastSalesOrderDetail;
            }
            else
            {
                // The cache result is used without a null check, so the product must be cached.
                var product = Appx.Instance.Ref.Products.ProductCache.GetInstance(addInfo.ProductId);

                SalesOrderDetail localParentSalesOrderDetail = parentSalesOrderDetail;
                // An attached product with no parent given is hung under the latest eligible root
                // line. When none qualifies it stays a root line.
                if (product.IsAttachedProduct && localParentSalesOrderDetail == null)
                {
                    localParentSalesOrderDetail = GetParentSalesOrderDetailForAttachedProduct(salesOrder);
                }

                var printProductVoucher = ProductFlagsHelper.GetPrintProductVoucher((EProductFlags)product.xFlags.GetValueOrDefault());
                var offSales = ProductFlagsHelper.GetOffSales((EProductFlags)product.xFlags.GetValueOrDefault());
                ProductConfiguration productConfiguration = null;
                // Both null and Guid.Empty mean no configuration.
                if (addInfo.ProductConfigurationId != null && addInfo.ProductConfigurationId != Guid.Empty)
                {
                    productConfiguration = ASProductManager.GetProductConfiguration(addInfo.ProductConfigurationId.Value);
                }

                // IsCustomized starts true when the product demands any further input: adjectives,
                // composition, scale reading, price, side dish, modifiers or set choices.
                // ItemsCount starts at 0 for products that need a set and at 1 otherwise.
                // Invoice-type products take the order's OrderDate, or now when it is unset.
                var salesOrderDetail = new SalesOrderDetail()
                {
                    SalesOrderDetailId = Guid.NewGuid(),
                    SalesOrderId = salesOrder.SalesOrderId,
                    CreateDate = now,
                    AdditionalInfo = null,
                    AffectedUserLogin = null,
                    AffectedGuestName = addInfo.GuestName,
                    PriceType = addInfo.PriceType,
                    IsCustomized = (product.IsAdjectiveRequired || product.IsAdjective2Required || product.IsAdjective3Required || product.IsCompositionRequired || product.IsReadBalanceRequired || product.IsPriceRequired || product.IsSideDishRequired || (product.xFlags.HasValue && ProductFlagsHelper.GetIsModifierRequired((EProductFlags)product.xFlags.Value)) || product.IsSetRequired),
                    IsFree = product.IsFree,
                    IsStockBinding = product.IsStockBinding || product.RecipeId.HasValue,
                    IsUnitPriceChanged = false,
                    IsWoTax = salesOrder.IsWoTax,
                    SendStatus = (int)ESendStatus.NOT_SENT,
                    Level = addInfo.Level,
                    LevelInSet = addInfo.LevelInSet,
                    OrderDate = product.ProductType != EProductType.INVOICE ? now : salesOrder.OrderDate.GetValueOrDefault(now),
                    OrderPosMachineName = posMachineName,
                    UnitGuestValue = product.GuestValue != null && product.IsUsedForGuestCount ? product.GuestValue.Value : 0,
                    OrderUserLogin = salesOrder.EditUserLogin,
                    ItemsCount = product.IsSetRequired == true ? 0 : 1,
                };

                // The detail-type flag is set only when the line really gets a parent, so a detail
                // type given without a parent leaves no flag.
                if (localParentSalesOrderDetail != null)
                {
                    if (addInfo.DetailType == SalesOrderDetail.ITEMS_COUNT_IS_ELEMENT_DETAIL_SIDE_DISH)
                        SalesOrderHelper.SetSideDishDetailFlag(salesOrderDetail);
                    else if (addInfo.DetailType == SalesOrderDetail.ITEMS_COUNT_IS_ELEMENT_DETAIL_SET)
                        SalesOrderHelper.SetSetElementDetailFlag(salesOrderDetail);
                    else if (addInfo.DetailType == SalesOrderDetail.ITEMS_COUNT_IS_ELEMENT_DETAIL_COMPO)
                        SalesOrderHelper.SetCompoElementDetailFlag(salesOrderDetail);
                    else if (addInfo.DetailType == SalesOrderDetail.ITEMS_COUNT_IS_ELEMENT_DETAIL_SPSET)
                        SalesOrderHelper.SetPackageElementDetailFlag(salesOrderDetail);

                    // The children array is copied into a list and replaced as a whole below,
                    // never edited in place.
                    var tmpList = localParentSalesOrderDetail.SalesOrderDetails != null ? localParentSalesOrderDetail.SalesOrderDetails.ToList() : new List<SalesOrderDetail>();

                    if (addInfo.ReplaceExistingDetail.GetValueOrDefault())
                    {
                        if (localParentSalesOrderDetail.SalesOrderDetails != null && localParentSalesOrderDetail.SalesOrderDetails.Length > 0)
                        {
                            foreach (var soi in localParentSalesOrderDetail.SalesOrderDetails)
                            {
                                // A missing LevelInSet counts as 0 on both sides. Replacing on
                                // page 0 therefore also removes children with no LevelInSet.
                                if (soi.LevelInSet.GetValueOrDefault() == addInfo.LevelInSet.GetValueOrDefault())
                                {
                                    tmpList.Remove(soi);
                                }
                            }
                            localParentSalesOrderDetail.SalesOrderDetails = tmpList.ToArray();
                        }
                    }

                    // The new child goes to the end of the array, which is what
                    // GetLastSodOfTargetLevel relies on when it takes the last child as the most
                    // recent.
                    tmpList.Add(salesOrderDetail);
                    localParentSalesOrderDetail.SalesOrderDetails = tmpList.ToArray();
                    localParentSalesOrderDetail.IsCustomized = true;
                    // The parent gets the ContainsDetails flag, which AppendSalesOrderDetailItem
                    // requires before it lists any children.
                    SalesOrderHelper.SetContainsDetailsFlag(localParentSalesOrderDetail);
                    salesOrderDetail.ParentSalesOrderDetailId = localParentSalesOrderDetail.SalesOrderDetailId;
                }

                // Only the first matching branch runs, in this order: set, composition, discount
                // voucher, package, invoice, then modifier-required. LINKED_SET products get the
                // SPSet flag and INVOICE products get the LinkedSet flag.
                if (product.IsSetRequired)
                {
                    if (product.ProductType == EProductType.LINKED_SET)
                    {
                        SalesOrderHelper.SetSPSetFlag(salesOrderDetail);
                    }
                    else
                    {
                        SalesOrderHelper.SetSetFlag(salesOrderDetail);
                    }

                    // Only set products reach this call, so NbOfChoiceInSet is filled for set and
                    // SPSet lines.
                    InitSetCompletion(salesOrderDetail, product);

                }
                else if (product.IsCompositionRequired)
                {
                    SalesOrderHelper.SetCompoFlag(salesOrderDetail);
                }
                else if (product.ProductType == EProductType.DISCOUNT_VOUCHER)
                {
                    SalesOrderHelper.SetDiscountVoucherFlag(salesOrderDetail);
                }
                else if (product.ProductType == EProductType.PACKAGE)
                {
                    SalesOrderHelper.SetPackageFlag(salesOrderDetail);
                }
                else if (product.ProductType == EProductType.INVOICE)
                {
                    SalesOrderHelper.SetLinkedSetFlag(salesOrderDetail);
                }
                else if (product.xFlags != null && ProductFlagsHelper.GetIsModifierRequired((EProductFlags)product.xFlags.Value))
                {
                    SalesOrderDetailHelper.SetCompoFlag(salesOrderDetail);
                    salesOrderDetail.xFlags = SalesOrderDetail.xFlagsSetContainsModifiers(salesOrderDetail.xFlags);
                }

                // With a configuration the name becomes "product-size-color".
                if (productConfiguration == null)
                    salesOrderDetail.Name = product.Name;
                else
                    salesOrderDetail.Name = string.Format("{0}-{1}-{2}", product.Name, productConfiguration.ProductSizeName, productConfiguration.ProductColorName);

                salesOrderDetail.Qty = addInfo.Qty;
                salesOrderDetail.ProductId = product.ProductId;
                salesOrderDetail.ProductCode = product.InternalCode;
                salesOrderDetail.PrintLocations = (int)product.PrintLocations;
                // A product with no print location of its own inherits the parent's, so a detail
                // prints where its parent does.
                if (salesOrderDetail.PrintLocations == (int)EPrintLocations.NONE && localParentSalesOrderDetail != null)
                    salesOrderDetail.PrintLocations = localParentSalesOrderDetail.PrintLocations;
                salesOrderDetail.ProductConfigurationId = addInfo.ProductConfigurationId;
                salesOrderDetail.Status = ESalesStatus.NONE;
                var tax = GetTax(product, salesOrder);
                salesOrderDetail.TaxRate = tax.Value;
                salesOrderDetail.TaxId = tax.TaxId;
                salesOrderDetail.TaxCode = tax.Code;

                if (product.IsSendStatusToReady)
                    salesOrderDetail.xFlags = SalesOrderDetail.xFlagsSetIsSendStatusToReady(salesOrderDetail.xFlags, true);

                // A raw substring test on the property text, not JSON parsing. It matches only
                // that exact spelling, with no whitespace around the colon.
                if (product.AdditionalProperties != null && product.AdditionalProperties.Contains("\"BDIS_Status\":1"))
                {
                    salesOrderDetail.xFlags = SalesOrderDetail.xFlagsSetIsBarDistributorBinding(salesOrderDetail.xFlags);
                }

                if (isLineMode)
                    salesOrderDetail.xFlags = SalesOrderDetail.xFlagsSetLineMode(salesOrderDetail.xFlags);

                if (UnitCode.IsOneUnit(product.UnitCode))
                    salesOrderDetail.xFlags = SalesOrderDetail.xFlagsSetOneUnit(salesOrderDetail.xFlags);

                if (printProductVoucher)
                    salesOrderDetail.xFlags = SalesOrderDetail.xFlagsSetContainsProductVouchers(salesOrderDetail.xFlags, true);

                if (offSales)
                    salesOrderDetail.xFlags = SalesOrderDetail.xFlagsSetOffSales(salesOrderDetail.xFlags);

                if (addInfo.IsManualWeight)
                    salesOrderDetail.xFlags = SalesOrderDetail.xFlagsSetManualWeight(salesOrderDetail.xFlags);

                if (addInfo.IsQtyFromScale)
                    salesOrderDetail.xFlags = SalesOrderDetail.xFlagsSetQtyFromScale(salesOrderDetail.xFlags);

                // A discount voucher has a zero unit price. The entered amount becomes its
                // discount, and the product name is used as a format string with that amount as
                // {0}, so a name with stray braces makes string.Format throw.
                if (product.ProductType == EProductType.DISCOUNT_VOUCHER)
                {
                    salesOrderDetail.UnitPrice = decimal.Zero;
                    salesOrderDetail.Name = string.Format(salesOrderDetail.Name, addInfo.UnitPrice);
                    salesOrderDetail.DiscountValue = addInfo.UnitPrice;

                    salesOrderDetail.IsCustomized = true;

                    // A voucher under a parent takes the parent's tax in place of its own, so its
                    // discount is taxed like the line it reduces.
                    if (localParentSalesOrderDetail != null)
                    {
                        salesOrderDetail.TaxRate = localParentSalesOrderDetail.TaxRate;
                        salesOrderDetail.TaxId = localParentSalesOrderDetail.TaxId;
                        salesOrderDetail.TaxCode = localParentSalesOrderDetail.TaxCode;
                    }
                }
                else
                {
                    salesOrderDetail.UnitPrice = addInfo.UnitPrice;
                    // A discount carried in from the info marks the line as changed by hand, and
                    // IsUnitPriceChanged then keeps it out of later merges.
                    if (addInfo.DiscountValue != decimal.Zero)
                    {
                        salesOrderDetail.DiscountValue = addInfo.DiscountValue;
                        salesOrderDetail.DiscountPercentInfo = addInfo.DiscountPercentInfo;
                        salesOrderDetail.IsCustomized = true;
                        salesOrderDetail.IsUnitPriceChanged = true;
                    }
                    else
                    {
                        salesOrderDetail.DiscountValue = decimal.Zero;
                        salesOrderDetail.DiscountPercentInfo = null;
                    }
                }

                salesOrderDetail.ModifiedDate = now;
                // A caller-given SendStatus replaces the NOT_SENT set in the initializer.
                if (addInfo.SendStatus.HasValue)
                    salesOrderDetail.SendStatus = addInfo.SendStatus.Value;

                // Only root lines go into the dictionary. A child is reachable only through its
                // parent's SalesOrderDetails.
                if (localParentSalesOrderDetail == null)
                    dic.Add(salesOrderDetail.SalesOrderDetailId, salesOrderDetail);

                SalesOrderDetailHelper.RefreshProperties(salesOrderDetail);

                if (localParentSalesOrderDetail != null)
                    localParentSalesOrderDetail.ModifiedDate = now;

                if (rootSalesOrderDetail != null)
                    rootSalesOrderDetail.ModifiedDate = now;

                result.SalesOrderDetail = salesOrderDetail;

                // The first line added to an order stamps the order's OrderDate and clears its
                // ReservedDate.
                if (salesOrder.OrderDate == null)
                {
                    salesOrder.OrderDate = SystemConfig.ServerDateTimeNow;
                    salesOrder.ReservedDate = null;
                }

                salesOrder.Status = ESalesStatus.BEING_PREPARED;
                if (salesOrder.CashInStatus >= ECashInStatus.NONE)
                    salesOrder.CashInStatus = ECashInStatus.IN_PROGRESS;

                // A package is expanded into one child line per product item on each of its set
                // pages. Each child is priced at the item's SetUnitSellPrice, has the package's
                // quantity and level, and takes the page index as LevelInSet. It is added through
                // this same routine with the package line as parent and ForceNewSalesOrderDetail
                // set, so it never merges.
                if (SalesOrderHelper.HasPackageFlag(salesOrderDetail))
                {
                    var setInCache = Appx.Instance.Ref.ProductSets.SetProductSetInCachesCache.GetInstance(product.ProductId);
                    foreach (var psp in setInCache.ProductSetPages)
                    {
                        foreach (var pi in ASProductItemManager.GetProductItems(psp.ProductPageId))
                        {
                            if (pi.ProductId != null)
                            {
                                Product piProduct = Appx.Instance.Ref.Products.ProductCache.GetInstance(pi.ProductId.Value);
                                AddSalesOrderDetailInfo piSODInfo = new AddSalesOrderDetailInfo()
                                {
                                    ProductId = pi.ProductId.Value,
                                    UnitPrice = piProduct.SetUnitSellPrice,
                                    ForceNewSalesOrderDetail = true,
                                    PriceType = PriceTypeMode.COMPO.Id,
                                    Qty = addInfo.Qty,
                                    Level = addInfo.Level,
                                    GuestName = addInfo.GuestName,
                                    DetailType = SalesOrderDetail.ITEMS_COUNT_IS_ELEMENT_DETAIL_SPSET,
                                    LevelInSet = psp.Index,
                                    ReplaceExistingDetail = false,
                                };
                                var piResult = await InternalAddProductToSalesOrderOfflineAsync(piSODInfo, salesOrder, posMachineName, orderUserLogin, isLineMode, salesOrderDetail, rootSalesOrderDetail);
                                // The nested call returns the root it was given, so this leaves
                                // result.RootSalesOrderDetail equal to the root passed in.
                                result.RootSalesOrderDetail = piResult.RootSalesOrderDetail;
                            }
                        }
                    }

                    if (salesOrderDetail.SalesOrderDetails != null)
                    {
                        decimal unitPackagePrice;
                        unitPackagePrice = 0.0M;
                        // Each child's UnitPrice is read after its own tax-part split, so a child
                        // with tax parts counts only its remaining share. The package line has no
                        // tax parts yet at this point, so only package items are summed.
                        foreach (var detail in salesOrderDetail.SalesOrderDetails)
                        {
                            unitPackagePrice += detail.UnitPrice;
                        }

                        // The package keeps the difference. Example: package 20.00 with items 8.00
                        // and 5.00 leaves 7.00 on the package line.
                        salesOrderDetail.UnitPrice = salesOrderDetail.UnitPrice - unitPackagePrice;
                    }

                    SalesOrderDetailHelper.RefreshProperties(salesOrderDetail);
                }

                // Up to four tax parts, one for each rate the product has. Each one is a child
                // line priced as a share of the line's unit price.
                var parts = new List<SalesOrderDetail>();

                if (product.Tax0Rate != null)
                {
                    // Every part is priced from the same UnitPrice, read before any part is taken
                    // off, so parts do not compound. Example: rates 0.10 and 0.05 on 10.00 give
                    // parts of 1.00 and 0.50 and a main line of 8.50.
                    parts.Add(InternalAddSalesOrderDetailTaxPart(salesOrderDetail, salesOrderDetail.UnitPrice, product, 0, overridedTaxPartRate: null, salesOrder: salesOrder));
                }

                if (product.Tax1Rate != null)
                {
                    parts.Add(InternalAddSalesOrderDetailTaxPart(salesOrderDetail, salesOrderDetail.UnitPrice, product, 1, overridedTaxPartRate: null, salesOrder: salesOrder));
                }

                if (product.Tax2Rate != null)
                {
                    parts.Add(InternalAddSalesOrderDetailTaxPart(salesOrderDetail, salesOrderDetail.UnitPrice, product, 2, overridedTaxPartRate: null, salesOrder:salesOrder));
                }

                if (product.Tax3Rate != null)
                {
                    parts.Add(InternalAddSalesOrderDetailTaxPart(salesOrderDetail, salesOrderDetail.UnitPrice, product, 3, overridedTaxPartRate: null, salesOrder: salesOrder));
                }

                if (parts.Count > 0)
                {
                    // The main line keeps only what the parts leave. It is taken from the line's
                    // price after any package or voucher change. Example: 10.00
                    // with one 20% part gives a part at 2.00 and a main line at 8.00. The main
                    // line keeps the share of its discount that the parts do not carry.
                    var remainingUnitPrice = salesOrderDetail.UnitPrice - parts.Sum(sod => sod.UnitPrice);
                    salesOrderDetail.UnitPrice = remainingUnitPrice;
                    // Setting IsUnitPriceChanged also keeps this line out of every later merge in
                    // this routine.
                    salesOrderDetail.IsUnitPriceChanged = true;
                    salesOrderDetail.DiscountValue = salesOrderDetail.DiscountValue - parts.Sum(sod => sod.DiscountValue);
                    salesOrderDetail.DiscountPercentInfo = null;
                    salesOrderDetail.xFlags = SalesOrderDetail.xFlagsSetContainsTaxPartRateFlag(salesOrderDetail.xFlags);
                    SalesOrderDetailHelper.RefreshProperties(salesOrderDetail);
                }
            }

            // The root is refreshed after its subtree has changed, so its totals include the new
            // child.
            if (result.RootSalesOrderDetail != null)
                SalesOrderDetailHelper.RefreshProperties(result.RootSalesOrderDetail);

            ASSalesOrderManager.RefreshPropertiesOffline(salesOrder);
            // NextLevelToSend is cleared after every add, merged or new.
            salesOrder.NextLevelToSend = null;
            return result;
        }

        /// <summary>
        /// Walks the order's root lines from last to first, in reverse of the order the dictionary
        /// yields them, and returns the first that can take an attached product, or null. It blocks
        /// on the async lookup with .Result.
        /// </summary>
        public static SalesOrderDetail GetParentSalesOrderDetailForAttachedProduct(SalesOrder salesOrder)
        {
            SalesOrderDetail detail = null;
            foreach (var sod in GetSalesOrderDetailsAsync(salesOrder).Result.Reverse())
            {
                if (CanBeParentSalesOrderDetailForAttachedProduct(sod))
                {
                    detail = sod;
                    break;
                }
            }
            return detail;
        }

        public static bool CanBeParentSalesOrderDetailForAttachedProduct(SalesOrderDetail sod)
        {
            // A candidate must be a root line that is not sent, has no modifiers, and is neither a
            // set nor an SPSet. Null gives false.
            return (sod != null && !sod.ParentSalesOrderDetailId.HasValue && sod.SendStatus == (int) ESendStatus.NOT_SENT && !SalesOrderDetail.xFlagsContainsModifiers(sod.xFlags) && !sod.HasSetFlag && !sod.HasSPSetFlag);
        }

        /// <summary>
        /// Stores the number of set pages as the number of choices and resets SetDetailCount to 0.
        /// Any exception, such as a set missing from its cache, is swallowed and the two fields
        /// keep their previous values.
        /// </summary>
        private static void InitSetCompletion(SalesOrderDetail salesOrderDetail, Product product)
        {
            try
            {
                if (product.IsSetRequired)
                {
                    var setInCache = Appx.Instance.Ref.ProductSets.SetProductSetInCachesCache.GetInstance(product.ProductId);
                    var nbOfChoiceInSet = setInCache.ProductSetPages.Length;
                    salesOrderDetail.NbOfChoiceInSet = nbOfChoiceInSet;
                    salesOrderDetail.SetDetailCount = 0;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Builds one tax-part child and appends it to the line. The index picks the tax by name;
        /// only 0 to 3 select one, and a tax missing from the cache throws. The part's unit price
        /// is the given price times the part rate, rounded to cents: 10.00 at 0.2 gives 2.00. Its
        /// totals are computed here instead of by RefreshProperties: SubTotal is Qty × price,
        /// TotalDue takes off the discount share, and TaxAmount is taken out of TotalDue as a
        /// tax-inclusive amount at the tax's own rate.
        /// </summary>
        private static SalesOrderDetail InternalAddSalesOrderDetailTaxPart(SalesOrderDetail salesOrderDetail, decimal unitPrice, Product product, int taxPartIndex, double? overridedTaxPartRate, SalesOrder salesOrder)
        {
            string taxPartName = "";
            if (taxPartIndex == 0)
            {
                taxPartName = Tax.Tax_SS_TVA;
            }
            else if (taxPartIndex == 1)
            {
                taxPartName = Tax.Tax_REDUIT;
            }
            else if (taxPartIndex == 2)
            {
                taxPartName = Tax.Tax_INTER;
            }
            else if (taxPartIndex == 3)
            {
                taxPartName = Tax.Tax_NORMAL;
            }

            var tax = Appx.Instance.Ref.Taxes.TaxCacheByName.GetInstance(taxPartName);
            if (tax == null)
                throw new Exception(string.Format("TVA {0} introuvable", taxPartIndex));

            // An override rate wins over the product's rate for this index. The rate is read with
            // .Value, so one of the two must be set.
            var taxPartRate = overridedTaxPartRate ?? product.GetAdditionalTaxRate(taxPartIndex);

            var price = Math.Round(unitPrice * (decimal)taxPartRate.Value, 2, MidpointRounding.AwayFromZero);
           
            var childSob = new SalesOrderDetail();
            childSob.SalesOrderId = salesOrder.SalesOrderId;
            childSob.SalesOrderDetailId = Guid.NewGuid();
            childSob.ParentSalesOrderDetailId = salesOrderDetail.SalesOrderDetailId;

            var list = salesOrderDetail.SalesOrderDetails == null ? new List<SalesOrderDetail>() : new List<SalesOrderDetail>(salesOrderDetail.SalesOrderDetails);
            list.Add(childSob);
            // The child is appended before its fields are set. The parent's array is replaced with
            // a new one that holds it.
            salesOrderDetail.SalesOrderDetails = list.ToArray();

            SalesOrderHelper.SetContainsDetailsFlag(salesOrderDetail);

            childSob.AdditionalInfo = salesOrderDetail.AdditionalInfo;
            childSob.AffectedGuestName = salesOrderDetail.AffectedGuestName;
            childSob.AffectedUserLogin = salesOrderDetail.AffectedUserLogin;
            childSob.CreateDate = salesOrderDetail.CreateDate;
            childSob.DiscountPercentInfo = salesOrderDetail.DiscountPercentInfo;
            if (salesOrderDetail.DiscountValue != decimal.Zero)
            {
                // The discount share uses the same rate and rounding as the price: a 1.00 discount
                // at 0.2 gives 0.20. With no discount on the line, the child's DiscountValue stays
                // at its default.
                var discount = Math.Round(salesOrderDetail.DiscountValue * (decimal)taxPartRate.Value, 2, MidpointRounding.AwayFromZero);
                childSob.DiscountValue = discount;
            }

            childSob.IsCancelled = salesOrderDetail.IsCancelled;
            childSob.IsCustomized = salesOrderDetail.IsCustomized;
            childSob.IsFree = salesOrderDetail.IsFree;
            childSob.IsStockBinding = false;
            childSob.IsUnitPriceChanged = true;
            childSob.IsWoTax = salesOrderDetail.IsWoTax;
            // The tax-part flag makes the display builders skip this child, since both
            // GetSalesOrderItemsByLevel and AppendSalesOrderDetailItem pass over such lines.
            childSob.ItemsCount = SalesOrderDetail.SetTaxPartElementDetailFlagToItemsCount(childSob.ItemsCount);
            childSob.Level = salesOrderDetail.Level;
            childSob.LevelInSet = salesOrderDetail.LevelInSet;
            childSob.ModifiedDate = salesOrderDetail.ModifiedDate;
            childSob.Name = string.Format("PART {0:p} {1}", tax.Value, salesOrderDetail.Name);
            childSob.NegativeReason = salesOrderDetail.NegativeReason;
            childSob.OrderDate = salesOrderDetail.OrderDate;
            childSob.OrderPosMachineName = salesOrderDetail.OrderPosMachineName;
            childSob.OrderUserLogin = salesOrderDetail.OrderUserLogin;
            childSob.PriceType = salesOrderDetail.PriceType;
            childSob.ProductConfigurationId = salesOrderDetail.ProductConfigurationId;
            childSob.ProductId = salesOrderDetail.ProductId;
            childSob.Qty = salesOrderDetail.Qty;
            childSob.SalesAccountingAccountId = salesOrderDetail.SalesAccountingAccountId;
            childSob.SendStatus = -1;
            childSob.ShippedDate = salesOrderDetail.ShippedDate;
            childSob.Status = salesOrderDetail.Status;
            childSob.SubTotal = (decimal)childSob.Qty * price;
            childSob.TaxId = tax.TaxId;
            childSob.TaxRate = tax.Value;
            childSob.TaxAccountingAccountId = salesOrderDetail.TaxAccountingAccountId;
            childSob.TotalDue = childSob.SubTotal - childSob.DiscountValue;
            // Example: Qty 2, price 2.00, no discount and tax rate 0.2 give SubTotal 4.00,
            // TaxAmount 4.00 × 0.2 / 1.2 = 0.666… and TotalDueWoTax 3.333…; the tax amounts are
            // not rounded.
            childSob.TaxAmount = childSob.TotalDue * (decimal)childSob.TaxRate / (1m + (decimal)childSob.TaxRate);
            childSob.TaxCode = tax.Code;
            childSob.TotalDueWoTax = childSob.TotalDue - childSob.TaxAmount;
            childSob.UnitGuestValue = 0;
            childSob.UnitPrice = price;
            childSob.xModifiedDate = salesOrderDetail.xModifiedDate;

            return childSob;
        }

        /// <summary>
        /// Uses the product's default tax when it is set and not Guid.Empty. Otherwise it uses the
        /// tax of the sales type named on the order, which must exist in the sales-type cache.
        /// </summary>
        private static Tax GetTax(Product product, SalesOrder salesOrder)
        {
            if (product.DefaultTaxId != null && product.DefaultTaxId != Guid.Empty)
            {
                return Appx.Instance.Ref.Taxes.TaxCache.GetInstance(product.DefaultTaxId.Value);
            }
            else
            {
                return Appx.Instance.Ref.Taxes.TaxCache.GetInstance(Appx.Instance.Ref.SalesTypes.SalesTypeCacheByName.GetInstance(salesOrder.SalesTypeName).TaxId);
            }
        }
        #endregion
        #region ChangeQtySalesOrderDetailAsync
        /// <summary>
        /// A quantity of 0 deletes the line outright only while it is at Status NONE and either not
        /// in line mode or nested under a parent. Every other case, zero included, goes through
        /// ChangeQtySalesOrderDetailOffline.
        /// </summary>
        public async static Task<ChangeQtySalesOrderDetailResult> ChangeQtySalesOrderDetailAsync(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail, double qty, bool applyToDetails)
        {
            bool isChangeQtyAvailable = !salesOrderDetail.LineMode || salesOrderDetail.ParentSalesOrderDetailId.HasValue;
            
            if (qty == 0 && salesOrderDetail.Status == ESalesStatus.NONE && isChangeQtyAvailable)
            {
                return await DeleteSalesOrderDetailOfflineAsync(salesOrder, salesOrderDetail); 
            }
            return await ChangeQtySalesOrderDetailOffline(salesOrder, salesOrderDetail, qty, applyToDetails);
        }
        #endregion
        #region DeleteSalesOrderDetailOfflineAsync
        /// <summary>
        /// A root line is taken out of the order's dictionary, and the result then carries only the
        /// order. A child line is cut from the subtree of its root: the dictionary entry for its
        /// parent id when that parent is a root, otherwise the root found by walking up. Either way
        /// the order is refreshed before returning.
        /// </summary>
        public async static Task<ChangeQtySalesOrderDetailResult> DeleteSalesOrderDetailOfflineAsync(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail)
        {
            var dic = await SalesOrderDetailHelper.GetSalesOrderDetailDictionaryAsync(salesOrder);
            if (salesOrderDetail.ParentSalesOrderDetailId != null)
            {
                if (dic.ContainsKey(salesOrderDetail.ParentSalesOrderDetailId.Value))
                {
                    var root = dic[salesOrderDetail.ParentSalesOrderDetailId.Value];
                    InternalDeleteChildSalesOrderDetail(salesOrderDetail, root);
                    ASSalesOrderManager.RefreshPropertiesOffline(salesOrder);
                    return new ChangeQtySalesOrderDetailResult()
                    {
                        RootSalesOrderDetail = root,
                        AddedRootSalesOrderDetail = salesOrderDetail,
                        SalesOrder = salesOrder
                    };
                }
                else
                {
                    // This path finds the root by walking up from the line.
                    var root = GetRootSalesOrderDetail(salesOrder, salesOrderDetail);
                    InternalDeleteChildSalesOrderDetail(salesOrderDetail, root);
                    ASSalesOrderManager.RefreshPropertiesOffline(salesOrder);
                    return new ChangeQtySalesOrderDetailResult()
                    {
                        RootSalesOrderDetail = root,
                        AddedRootSalesOrderDetail = salesOrderDetail,
                        SalesOrder = salesOrder
                    };
                }
            }
            else
            {
                // An id that is not a root key leaves the dictionary unchanged.
                if(dic.ContainsKey(salesOrderDetail.SalesOrderDetailId))
                    dic.Remove(salesOrderDetail.SalesOrderDetailId);

                ASSalesOrderManager.RefreshPropertiesOffline(salesOrder);
                return new ChangeQtySalesOrderDetailResult()
                {
                    SalesOrder = salesOrder
                };
            }
        }

        /// <summary>
        /// Rebuilds each children array in the subtree, leaving out any line with the given id at
        /// any depth. A removed line is not walked into, so its own descendants go with it. Every
        /// array is replaced even when nothing was removed.
        /// </summary>
        private static void InternalDeleteChildSalesOrderDetail(SalesOrderDetail salesOrderDetail, SalesOrderDetail parentSalesOrderDetail)
        {
            if (parentSalesOrderDetail.SalesOrderDetails != null)
            {
                var list = new List<SalesOrderDetail>();

                foreach (var item in parentSalesOrderDetail.SalesOrderDetails)
                {
                    if (item.SalesOrderDetailId == salesOrderDetail.SalesOrderDetailId)
                    {
                        continue;
                    }
                    list.Add(item);
                    InternalDeleteChildSalesOrderDetail(salesOrderDetail, item);
                }

                parentSalesOrderDetail.SalesOrderDetails = list.ToArray();
            }
        }

        /// <summary>
        /// Looks the parent up across every depth of the tree. A root line gives null.
        /// </summary>
        public static SalesOrderDetail GetParentSalesOrderDetail(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail)
        {
            if (salesOrderDetail.ParentSalesOrderDetailId.HasValue)
            {
                return FindSalesOrderDetail(salesOrder, salesOrderDetail.ParentSalesOrderDetailId.Value);
            }
            else
            {
                return null;
            }
        }

        public static SalesOrderDetail GetRootSalesOrderDetail(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail)
        {
            // Blocks on the async dictionary lookup with .Result before flattening the whole tree.
            var dic = SalesOrderDetailHelper.GetSalesOrderDetailDictionaryAsync(salesOrder).Result;
            var linearSalesOrderDetails = GetLinearSalesOrderDetails(dic.Values);

            return FindRootInLinearSalesOrders(salesOrderDetail.SalesOrderDetailId, linearSalesOrderDetails);
        }

        /// <summary>
        /// Finds the line, then repeats the search for its parent id until it reaches a line with
        /// no parent. Each step scans the whole flat list, so the cost is depth × lines. A missing
        /// line or missing ancestor gives null.
        /// </summary>
        public static SalesOrderDetail FindRootInLinearSalesOrders(Guid salesOrderDetailId, IEnumerable<SalesOrderDetail> linearSalesOrderDetails)
        {
            foreach (var item in linearSalesOrderDetails)
            {
                if (item.SalesOrderDetailId == salesOrderDetailId)
                {
                    if (item.ParentSalesOrderDetailId == null)
                        return item;
                    else return FindRootInLinearSalesOrders(item.ParentSalesOrderDetailId.Value, linearSalesOrderDetails);
                }
            }
            return null;
        }


        public static SalesOrderDetail FindSalesOrderDetail(SalesOrder salesOrder, Guid salesOrderDetailId)
        {
            // Returns the first line with that id in depth-first order, or null.
            var linearSalesOrderDetails = GetLinearSalesOrderDetails(GetSalesOrderDetailsAsync(salesOrder).Result);

            foreach (var item in linearSalesOrderDetails)
            {
                if (item.SalesOrderDetailId == salesOrderDetailId)
                    return item;
            }
            return null;
        }
        #endregion
        #region ChangeQtySalesOrderDetailOffline
        /// <summary>
        /// Two ways to change a quantity. A line at Status NONE, not a root line in line mode, is
        /// edited in place, and its discount and children are rescaled. Any other line is left in
        /// place and the change is made by adding copies or a negative line. The result names the
        /// root and the added line so callers can refresh them.
        /// </summary>
        private async static Task<ChangeQtySalesOrderDetailResult> ChangeQtySalesOrderDetailOffline(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail, double qty, bool applyToDetails)
        {
            var originalQty = salesOrderDetail.Qty;
            bool isChangeQtyAvailable = !salesOrderDetail.LineMode || salesOrderDetail.ParentSalesOrderDetailId != null;

            if (salesOrderDetail.Status == ESalesStatus.NONE && isChangeQtyAvailable)
            {
                salesOrderDetail.Qty = qty;

                if (salesOrderDetail.DiscountPercentInfo != null)
                {
                    // A percentage discount is recomputed from the new quantity: 0.1 × 4.50 × 3 =
                    // 1.35.
                    salesOrderDetail.DiscountValue = Math.Round(Convert.ToDecimal(salesOrderDetail.DiscountPercentInfo.Value) * salesOrderDetail.UnitPrice * Convert.ToDecimal(salesOrderDetail.Qty), 2, MidpointRounding.AwayFromZero);
                }
                else
                {
                    // A fixed discount is rescaled only on discount vouchers: 5.00 at Qty 1
                    // becomes 15.00 at Qty 3. The originalQty check avoids dividing by zero. Other
                    // fixed discounts keep their amount.
                    if (salesOrderDetail.DiscountValue != decimal.Zero && Appx.Instance.Ref.Products.ProductCache.GetInstance(salesOrderDetail.ProductId).ProductType == EProductType.DISCOUNT_VOUCHER && originalQty != 0)
                        salesOrderDetail.DiscountValue = Math.Round((salesOrderDetail.DiscountValue / (decimal)originalQty) * (decimal)qty, 2, MidpointRounding.AwayFromZero);
                }

                SalesOrderDetailHelper.RefreshProperties(salesOrderDetail);

                // For a set or SPSet line, without applyToDetails, only its tax-part children
                // follow the change, in proportion and rounded to 3 places. Example: set 2 → 3
                // takes a part of Qty 2 to 3. Set choices keep their quantities.
                if ((SalesOrderHelper.HasSPSetFlag(salesOrderDetail) || SalesOrderHelper.HasSetFlag(salesOrderDetail)) && SalesOrderHelper.HasContainsDetailsFlag(salesOrderDetail) && !applyToDetails)
                {
                    foreach (var soi in salesOrderDetail.SalesOrderDetails)
                    {
                        if (SalesOrderDetail.ItemsCountHasTaxPartElementDetailFlag(soi.ItemsCount))
                            InternalChangeQtySalesOrderDetail(Math.Round(qty * (soi.Qty / (double)originalQty), 3, MidpointRounding.AwayFromZero), soi, applyToDetails);
                    }                
                }
                else
                {
                    // With applyToDetails every direct child is scaled in proportion, rounded to 2
                    // places. Example: parent 2 → 4 takes a child of 1 to 2.
                    // InternalChangeQtySalesOrderDetail then goes on into deeper children by type.
                    if (applyToDetails && salesOrderDetail.SalesOrderDetails != null && salesOrderDetail.SalesOrderDetails.Length > 0)
                    {
                        foreach (var soi in salesOrderDetail.SalesOrderDetails)
                        {                   
                            InternalChangeQtySalesOrderDetail(Math.Round(qty * (soi.Qty / (double)originalQty), 2, MidpointRounding.AwayFromZero), soi, applyToDetails);
                        }
                    }
                }

                ASSalesOrderManager.RefreshPropertiesOffline(salesOrder);

                if (salesOrderDetail.ParentSalesOrderDetailId != null)
                {
                    var dic = SalesOrderDetailHelper.GetSalesOrderDetailDictionaryAsync(salesOrder).Result;
                    // A nested line returns the root it sits under, found by walking up, next to
                    // the changed line itself.
                    var root = GetRootSalesOrderDetail(salesOrder, salesOrderDetail);

                    return new ChangeQtySalesOrderDetailResult()
                    {
                        RootSalesOrderDetail = root,
                        AddedRootSalesOrderDetail = salesOrderDetail,
                        SalesOrder = salesOrder
                    };
                }

                return new ChangeQtySalesOrderDetailResult()
                {
                    RootSalesOrderDetail = salesOrderDetail,
                    AddedRootSalesOrderDetail = salesOrderDetail,
                    SalesOrder = salesOrder
                };
            }
            else
            {
                Guid? cancelledSalesOrderDetailId = null;
                // Only a decrease links the new line to the original as its cancelled line.
                if (qty < salesOrderDetail.Qty)
                {
                    cancelledSalesOrderDetailId = salesOrderDetail.SalesOrderDetailId;
                }

                // A nonzero change on an SPSet line adds one copy holding the difference. Example:
                // 3 → 5 adds a copy of Qty 2, and 3 → 1 adds a copy of Qty -2 linked to the
                // original. This call passes false where the next branch passes true.
                if (SalesOrderHelper.HasSPSetFlag(salesOrderDetail) && qty != 0)
                {
                    var copy = await SalesOrderDetailHelper.InternalCopySalesOrderDetail(salesOrder, salesOrderDetail, qty - salesOrderDetail.Qty, salesOrderDetail.IsStockBinding, ESalesStatus.NONE, 0, false, null, ASUserManager.GetCurrentUserLogin(), ASPosMachineManager.GetCurrentPosMachineName(), cancelledSalesOrderDetailId);
                    ASSalesOrderManager.RefreshPropertiesOffline(salesOrder);
                    return new ChangeQtySalesOrderDetailResult()
                    {
                        SalesOrder = salesOrder,
                        AddedRootSalesOrderDetail = copy,
                        RootSalesOrderDetail = copy,
                    };
                }
                else if (string.IsNullOrEmpty(Appx.Instance.Version) || Appx.CompareVersion(Appx.Instance.Version, "4.4.2201.363") < 0 || qty > salesOrderDetail.Qty)
                {
                    var copy = await SalesOrderDetailHelper.InternalCopySalesOrderDetail(salesOrder, salesOrderDetail, qty - salesOrderDetail.Qty, salesOrderDetail.IsStockBinding, ESalesStatus.NONE, 0, true, null, ASUserManager.GetCurrentUserLogin(), ASPosMachineManager.GetCurrentPosMachineName(), cancelledSalesOrderDetailId);
                    ASSalesOrderManager.RefreshPropertiesOffline(salesOrder);
                    if (salesOrderDetail.ParentSalesOrderDetailId != null)
                    {
                        var dic = SalesOrderDetailHelper.GetSalesOrderDetailDictionaryAsync(salesOrder).Result;
                        var root = GetRootSalesOrderDetail(salesOrder, salesOrderDetail);
                        return new ChangeQtySalesOrderDetailResult()
                        {
                            RootSalesOrderDetail = root,
                            AddedRootSalesOrderDetail = copy,
                            SalesOrder = salesOrder,
                        };
                    }

                    return new ChangeQtySalesOrderDetailResult()
                    {
                        SalesOrder = salesOrder,
                        RootSalesOrderDetail = copy,
                    };
                }
                else
                {
                    var isCancellation = false;
                    if (salesOrderDetail.Status >= ESalesStatus.CANCELLED)
                        isCancellation = true;

                    var negativeSalesOrderDetail = await SalesOrderDetailHelper.InternalCreateAndAddNegativeSalesOrderDetail(salesOrder, salesOrderDetail, ASUserManager.GetCurrentUserLogin(), ASPosMachineManager.GetCurrentPosMachineName(), "QTE", isCancellation);
                    SalesOrderDetail newSalesOrderDetail = null;
                    if (qty != 0)
                    {
                        newSalesOrderDetail = await SalesOrderDetailHelper.InternalCopySalesOrderDetail(salesOrder, salesOrderDetail, qty, salesOrderDetail.IsStockBinding, ESalesStatus.NONE, 0, true, null, ASUserManager.GetCurrentUserLogin(), ASPosMachineManager.GetCurrentPosMachineName());
                        // The copy's CreateDate is pushed 10 ms later, so in CreateDate order it
                        // comes after the negative line made in the same step.
                        newSalesOrderDetail.CreateDate = newSalesOrderDetail.CreateDate.AddMilliseconds(10);
                    }

                    // The event written depends on how far the line has gone: Status at or past
                    // CANCELLED writes Evt326, a SendStatus at or past Requested writes Evt325,
                    // and otherwise Evt323.
                    if (salesOrderDetail.Status >= ESalesStatus.CANCELLED)
                    {
                        string contextualData = SalesOrderDetailHelper.GetContextualData_For_Evt326_ReturnSalesLineAfterNote(originalQty, salesOrderDetail, GetParentSalesOrderDetail(salesOrder, salesOrderDetail), salesOrder);
                        PosMachineEventHelper.WritePosMachineEvent(PosMachineEventCode.Evt326_ReturnSalesLineAfterNote, contextualData, salesOrder.EditUserLogin, salesOrder);
                    }
                    else if (salesOrderDetail.SendStatus >= (int)ESendStatus.Requested)
                    {
                        string contextualData = SalesOrderDetailHelper.GetContextualData_For_Evt325_CancelSalesLineAfterOrder(originalQty, salesOrderDetail, GetParentSalesOrderDetail(salesOrder, salesOrderDetail), salesOrder);
                        PosMachineEventHelper.WritePosMachineEvent(PosMachineEventCode.Evt325_CancelSalesLineAfterOrder, contextualData, salesOrder.EditUserLogin, salesOrder);
                    }
                    else
                    {
                        string contextualData = SalesOrderDetailHelper.GetContextualData_For_Evt323_CancelSalesLine(salesOrderDetail, GetParentSalesOrderDetail(salesOrder, salesOrderDetail), salesOrder);
                        PosMachineEventHelper.WritePosMachineEvent(PosMachineEventCode.Evt323_CancelSalesLine, contextualData, salesOrder.EditUserLogin, salesOrder);
                    }
                    ASSalesOrderManager.RefreshPropertiesOffline(salesOrder);

                    if (salesOrderDetail.ParentSalesOrderDetailId != null)
                    {
                        var root = GetRootSalesOrderDetail(salesOrder, salesOrderDetail);

                        return new ChangeQtySalesOrderDetailResult()
                        {
                            RootSalesOrderDetail = root,
                            AddedRootSalesOrderDetail = newSalesOrderDetail,
                            SalesOrder = salesOrder,
                            NegativeRootSalesOrderDetail = negativeSalesOrderDetail
                        };
                    }

                    // When the new quantity is 0, RootSalesOrderDetail is null and only the
                    // negative line is returned.
                    return new ChangeQtySalesOrderDetailResult()
                    {
                        SalesOrder = salesOrder,
                        RootSalesOrderDetail = newSalesOrderDetail,
                        NegativeRootSalesOrderDetail = negativeSalesOrderDetail
                    };
                }
            }
        }

        /// <summary>
        /// Sets a child's quantity, recomputes its discount as in ChangeQtySalesOrderDetailOffline,
        /// and refreshes it. With applyToDetails it goes on through the children by detail type.
        /// Compo and side-dish children are scaled in proportion and rounded to 2 places; set
        /// element children take the new quantity as is; other children, tax parts included, are
        /// left alone. Example: compo 2 → 3 takes a compo child of 4 to 6, and a set element of 1
        /// to 3.
        /// </summary>
        private static void InternalChangeQtySalesOrderDetail(double qty, SalesOrderDetail salesOrderDetail, bool applyToDetails)
        {
            var originalQty = salesOrderDetail.Qty;
            salesOrderDetail.Qty = qty;
            if (salesOrderDetail.DiscountPercentInfo != null)
            {
                salesOrderDetail.DiscountValue = Math.Round(Convert.ToDecimal(salesOrderDetail.DiscountPercentInfo.Value) * salesOrderDetail.UnitPrice * Convert.ToDecimal(salesOrderDetail.Qty), 2, MidpointRounding.AwayFromZero);
            }
            else
            {
                if (salesOrderDetail.DiscountValue != decimal.Zero && Appx.Instance.Ref.Products.ProductCache.GetInstance(salesOrderDetail.ProductId).ProductType == EProductType.DISCOUNT_VOUCHER && originalQty != 0)
                    salesOrderDetail.DiscountValue = Math.Round((salesOrderDetail.DiscountValue / (decimal)originalQty) * (decimal)qty, 2, MidpointRounding.AwayFromZero);
            }
            SalesOrderDetailHelper.RefreshProperties(salesOrderDetail);

            if (applyToDetails)
            {
                if (salesOrderDetail.SalesOrderDetails != null && salesOrderDetail.SalesOrderDetails.Length > 0)
                {
                    foreach (var soi in salesOrderDetail.SalesOrderDetails)
                    {
                        if ((soi.ItemsCount & SalesOrderDetail.DETAIL_TYPE_MASK) == SalesOrderDetail.ITEMS_COUNT_IS_ELEMENT_DETAIL_COMPO)
                            InternalChangeQtySalesOrderDetail(Math.Round(qty * (soi.Qty / originalQty), 2, MidpointRounding.AwayFromZero), soi, applyToDetails);
                        else if ((soi.ItemsCount & SalesOrderDetail.DETAIL_TYPE_MASK) == SalesOrderDetail.ITEMS_COUNT_IS_ELEMENT_DETAIL_SIDE_DISH)
                            InternalChangeQtySalesOrderDetail(Math.Round(qty * (soi.Qty / originalQty), 2, MidpointRounding.AwayFromZero), soi, applyToDetails);
                        else if ((soi.ItemsCount & SalesOrderDetail.DETAIL_TYPE_MASK) == SalesOrderDetail.ITEMS_COUNT_IS_ELEMENT_DETAIL_SET)
                            InternalChangeQtySalesOrderDetail(qty, soi, applyToDetails);
                    }
                }
            }
        }
        #endregion
        #region AddLevel
        public static SalesOrder AddLevel(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail)
        {
            // Sets LevelCount to the line's Level plus one. It replaces the value, so calling it
            // for a low-level line can also lower LevelCount.
            return AddLevelOffline(salesOrder, salesOrderDetail);
        }

        private static SalesOrder AddLevelOffline(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail)
        {
            salesOrder.LevelCount = salesOrderDetail.Level + 1;
            ASSalesOrderManager.RefreshPropertiesOffline(salesOrder);
            return salesOrder;
        }
        #endregion
        #region MoveToPreviousLevel
        public static SalesOrder MoveToPreviousLevel(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail)
        {
            // Moves one line a level down; the offline routine does the work and may throw for
            // lines that cannot move.
            return MoveToPreviousLevelOffline(salesOrder, salesOrderDetail);
        }
        #endregion
        #region MoveToNextLevel
        public static SalesOrder MoveToNextLevel(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail)
        {
            // Moves one line a level up; the offline routine does the work and throws for SPSet
            // lines.
            return MoveToNextLevelOffline(salesOrder, salesOrderDetail);
        }
        #endregion
        #region RemoveLevel
        public static SalesOrder RemoveLevel(SalesOrder salesOrder, int level)
        {
            // Lowers LevelCount only when no line uses the level being removed.
            return RemoveLevelOffline(salesOrder, level);
        }

        /// <summary>
        /// Throws for SPSet lines, and for a line whose SendStatus equals Requested at level 1 or
        /// below unless it has the set flag. A line above level 0 is moved one level down and its
        /// direct children are given the same level; grandchildren keep theirs. A line at level 0
        /// is left unchanged and the order is not refreshed.
        /// </summary>
        private static SalesOrder MoveToPreviousLevelOffline(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail)
        {           
            var salesOrderDetails = GetSalesOrderDetailsAsync(salesOrder).Result;
            var linearSalesOrderDetails = GetLinearSalesOrderDetails(salesOrderDetails);

            if (SalesOrderHelper.HasSPSetFlag(salesOrderDetail))
                throw new Exception("Cet article ne peut pas être déplacé");

            if (salesOrderDetail.SendStatus == (int)ESendStatus.Requested && salesOrderDetail.Level <= 1 && !SalesOrderHelper.HasSetFlag(salesOrderDetail))
                throw new Exception("Un article envoyé ne peut pas remonté au niveau direct");

            if (salesOrderDetail.Level >0)
            {
                foreach (var s in linearSalesOrderDetails.OrderBy(s => s.OrderDate))
                {
                    if (s.SalesOrderDetailId == salesOrderDetail.SalesOrderDetailId)
                    {
                        s.Level = s.Level - 1;

                        if (!SalesOrderHelper.HasSPSetFlag(salesOrderDetail))
                        {
                            if (s.SalesOrderDetails != null && s.SalesOrderDetails.Length > 0)
                            {
                                foreach (var ss in s.SalesOrderDetails)
                                {
                                    ss.Level = s.Level;
                                }
                            }
                        }
                    }
                }

                ASSalesOrderManager.RefreshPropertiesOffline(salesOrder);
            }

            return salesOrder;
        }

        /// <summary>
        /// Throws for SPSet lines, otherwise raises the line and its direct children by one level
        /// with no upper bound. LevelCount is not changed, so a line raised past it is missing from
        /// GetSalesOrderItemsByLevels until the count is raised.
        /// </summary>
        private static SalesOrder MoveToNextLevelOffline(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail)
        {
            var linearSalesOrderDetails = GetLinearSalesOrderDetails(GetSalesOrderDetailsAsync(salesOrder).Result);

            if (SalesOrderHelper.HasSPSetFlag(salesOrderDetail))
                throw new Exception("Cet article ne peut pas être déplacé");

            foreach (var s in linearSalesOrderDetails.OrderBy(s => s.OrderDate))
            {
                if (s.SalesOrderDetailId == salesOrderDetail.SalesOrderDetailId)
                {
                    s.Level = s.Level + 1;

                    if (!SalesOrderHelper.HasSPSetFlag(salesOrderDetail))
                    {
                        if (s.SalesOrderDetails != null && s.SalesOrderDetails.Length > 0)
                        {
                            foreach (var ss in s.SalesOrderDetails)
                            {
                                ss.Level = s.Level;
                            }
                        }
                    }
                }
            }

            ASSalesOrderManager.RefreshPropertiesOffline(salesOrder);

            return salesOrder;
        }

        /// <summary>
        /// Counts lines at or above the level across the whole tree, cancelled and tax-part lines
        /// included. Only when there are none is LevelCount set to levelToRemove - 1. Example:
        /// removing level 3 with no line at 3 or more leaves LevelCount 2. A level of 0 or less
        /// changes nothing but still refreshes the order.
        /// </summary>
        public static SalesOrder RemoveLevelOffline(SalesOrder salesOrder, int levelToRemove)
        {           
            var linearSalesOrderDetails = GetLinearSalesOrderDetails(GetSalesOrderDetailsAsync(salesOrder).Result);

            if (levelToRemove > 0)
            {
                var i = 0;

                foreach (var s in linearSalesOrderDetails.OrderBy(s => s.CreateDate))
                {

                    if (s.Level >= levelToRemove)
                    {
                        i += 1;
                    }
                }

                if (i == 0)
                {
                    salesOrder.LevelCount = levelToRemove - 1;
                }
            }

            ASSalesOrderManager.RefreshPropertiesOffline(salesOrder);

            return salesOrder;
        }
        #endregion
        #region AddAdjectives
        /// <summary>
        /// When the line was already sent, the edit is made on a replacement line from
        /// GetSalesOrderDetailForEditionAfterSended. The adjective list is then replaced whole,
        /// numbered from 0 here, unlike the numbering from 1 in
        /// InternalAddAdjectivesToSalesOrderDetail. The contains-adjectives flag is set or cleared
        /// to match, and the line is not refreshed.
        /// </summary>
        private static SalesOrderDetail AddAdjectivesOffline(SalesOrderDetail salesOrderDetail, string[] adjectives, SalesOrder salesOrder, SalesOrderDetail parentSalesOrderDetail = null)
        {
            salesOrderDetail = GetSalesOrderDetailForEditionAfterSended(salesOrderDetail, salesOrder, parentSalesOrderDetail);

            var list = new List<SalesOrderDetailAdjective>();
            foreach (string adjective in adjectives)
            {
                SalesOrderDetailAdjective soda = new SalesOrderDetailAdjective()
                {
                    SalesOrderDetailAdjectiveId = Guid.NewGuid(),
                    SalesOrderDetailId = salesOrderDetail.SalesOrderDetailId,
                    Index = list.Count,
                    Qty = 1,
                    Name = adjective,
                };
                list.Add(soda);
            }
            salesOrderDetail.SalesOrderDetailAdjectives = list.ToArray();
            salesOrderDetail.IsCustomized = true;

            if (salesOrderDetail.SalesOrderDetailAdjectives.Length > 0)
            {
                salesOrderDetail.ItemsCount = SalesOrderDetail.SetContainsAdjectiveFlagToItemsCount(salesOrderDetail.ItemsCount);
            }
            else
            {
                salesOrderDetail.ItemsCount = SalesOrderDetail.RemoveContainsAdjectiveFlagToItemsCount(salesOrderDetail.ItemsCount);
            }

            return salesOrderDetail;
        }

        /// <summary>
        /// Drops the adjectives whose Index equals the given one and renumbers the rest from 0 on
        /// the same objects. Example: indices 0, 1, 2 without 1 become 0, 1. Unlike the add
        /// methods, this does not mark the line customized.
        /// </summary>
        private static SalesOrderDetail RemoveAdjectiveOffline(SalesOrderDetail salesOrderDetail, SalesOrderDetailAdjective adjective, SalesOrder salesOrder, SalesOrderDetail parentSalesOrderDetail = null)
        {
            salesOrderDetail = GetSalesOrderDetailForEditionAfterSended(salesOrderDetail, salesOrder, parentSalesOrderDetail);

            var list = new List<SalesOrderDetailAdjective>();
            if (salesOrderDetail.SalesOrderDetailAdjectives != null)
            {
                foreach (var item in salesOrderDetail.SalesOrderDetailAdjectives)
                {
                    if (item.Index == adjective.Index)
                    {
                        continue;
                    }
                    item.Index = list.Count;
                    list.Add(item);
                }
            }
            salesOrderDetail.SalesOrderDetailAdjectives = list.ToArray();

            if (salesOrderDetail.SalesOrderDetailAdjectives.Length > 0)
            {
                salesOrderDetail.ItemsCount = SalesOrderDetail.SetContainsAdjectiveFlagToItemsCount(salesOrderDetail.ItemsCount);
            }
            else
            {
                salesOrderDetail.ItemsCount = SalesOrderDetail.RemoveContainsAdjectiveFlagToItemsCount(salesOrderDetail.ItemsCount);
            }

            return salesOrderDetail;
        }

        /// <summary>
        /// A line that is unsent or already cancelled is returned as is. For a sent line, a copy
        /// with the same quantity is made and returned as the line to edit, and the original is
        /// cancelled by a negative line: a root-level one when there is no parent, a detail-level
        /// one under the parent otherwise. Both new lines take the original's CreateDate so they
        /// sort where it was. The async helpers are awaited with .Result.
        /// </summary>
        private static SalesOrderDetail GetSalesOrderDetailForEditionAfterSended(SalesOrderDetail salesOrderDetail, SalesOrder salesOrder, SalesOrderDetail parentSalesOrderDetail = null)
        {
            if (salesOrderDetail.SendStatus >= (int)ESendStatus.Requested && !salesOrderDetail.IsCancelled)
            {
                var cancellation = SalesOrderDetailHelper.InternalCopySalesOrderDetail(
                    salesOrder,
                    salesOrderDetail,
                    salesOrderDetail.Qty,
                    salesOrderDetail.IsStockBinding,
                    ESalesStatus.NONE,
                    0,
                    true,
                    parentSalesOrderDetail,
                    salesOrder.EditUserLogin,
                    salesOrder.EditPosMachineName).Result;

                cancellation.CreateDate = salesOrderDetail.CreateDate; //the cancellation will now take the place of the original sod

                if (parentSalesOrderDetail == null)
                {
                    var modifier = SalesOrderDetailHelper.InternalCreateAndAddNegativeSalesOrderDetail(
                            salesOrder,
                            salesOrderDetail,
                            salesOrder.EditUserLogin,
                            salesOrder.EditPosMachineName,
                            null,
                            false).Result;
                    modifier.CreateDate = salesOrderDetail.CreateDate;

                    return cancellation;
                }
                else
                {
                    var modifier = SalesOrderDetailHelper.InternalCreateAndAddNegativeSalesOrderDetailDetail(
                          salesOrder,
                          parentSalesOrderDetail,
                          salesOrderDetail,
                          salesOrder.EditUserLogin,
                          salesOrder.EditPosMachineName,
                          null,
                          false);

                    // Only the detail-level helper is checked for null; getting none back throws,
                    // after the copy has already been added.
                    if (modifier == null)
                        throw new InvalidOperationException("ECHEC CREATION ARTICLE NEGATIF DE DETAIL");

                    modifier.CreateDate = salesOrderDetail.CreateDate;

                    return cancellation;
                }
            }
            else
            {
                return salesOrderDetail;
            }
        }

        /// <summary>
        /// Appends one adjective with Index equal to the current count, so new ones go last. The
        /// array is never empty after the append, so the flag ends up set.
        /// </summary>
        private static SalesOrderDetail AddAdjectiveOffline(SalesOrderDetail salesOrderDetail, string adjective, SalesOrder salesOrder, SalesOrderDetail parentSalesOrderDetail = null)
        {
            salesOrderDetail = GetSalesOrderDetailForEditionAfterSended(salesOrderDetail, salesOrder, parentSalesOrderDetail);

            var list = new List<SalesOrderDetailAdjective>();
            if (salesOrderDetail.SalesOrderDetailAdjectives != null)
                list.AddRange(salesOrderDetail.SalesOrderDetailAdjectives);
            
            SalesOrderDetailAdjective soda = new SalesOrderDetailAdjective()
            {
                SalesOrderDetailAdjectiveId = Guid.NewGuid(),
                SalesOrderDetailId = salesOrderDetail.SalesOrderDetailId,
                Index = list.Count,
                Qty = 1,
                Name = adjective
            };
            list.Add(soda);

            salesOrderDetail.SalesOrderDetailAdjectives = list.ToArray();

            if (salesOrderDetail.SalesOrderDetailAdjectives.Length > 0)
            {
                salesOrderDetail.ItemsCount = SalesOrderDetail.SetContainsAdjectiveFlagToItemsCount(salesOrderDetail.ItemsCount);
            }
            else
            {
                salesOrderDetail.ItemsCount = SalesOrderDetail.RemoveContainsAdjectiveFlagToItemsCount(salesOrderDetail.ItemsCount);
            }

            salesOrderDetail.IsCustomized = true;

            return salesOrderDetail;
        }

        public static SalesOrderDetailResult AddAdjective(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail, string adjective, SalesOrderDetail parentSalesOrderDetail)
        {
            // RootSalesOrderDetail holds the edited line, which for a sent line is its replacement
            // and may itself be a nested line.
            return new SalesOrderDetailResult()
            {
                SalesOrder = salesOrder,
                RootSalesOrderDetail = AddAdjectiveOffline(salesOrderDetail, adjective, salesOrder, parentSalesOrderDetail)
            };
        }

        public static SalesOrderDetailResult SetAdjectives(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail, String[] adjectives, SalesOrderDetail parentSalesOrderDetail)
        {
            // The given array fully replaces the line's adjectives, and an empty array clears them
            // and their flag.
            return new SalesOrderDetailResult()
            {
                SalesOrder = salesOrder,
                RootSalesOrderDetail = AddAdjectivesOffline(salesOrderDetail, adjectives, salesOrder, parentSalesOrderDetail)
            };
        }

        public static SalesOrderDetailResult RemoveAdjective(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail, SalesOrderDetailAdjective adjective, SalesOrderDetail parentSalesOrderDetail)
        {
            // Returns the edited line, or its replacement when the original was sent.
            return new SalesOrderDetailResult()
            {
                SalesOrder = salesOrder,
                RootSalesOrderDetail = RemoveAdjectiveOffline(salesOrderDetail, adjective, salesOrder, parentSalesOrderDetail)
            };
        }
        #endregion
        #region SetSalesOrderDetailDiscount
        /// <summary>
        /// For a percentage, discountValue is a rate applied to SubTotal: 0.1 on 25.00 gives 2.50,
        /// and the rate is kept in DiscountPercentInfo. Any other type is a fixed amount. Neither
        /// is rounded.
        /// </summary>
        private static SalesOrderDetail SetSalesOrderDetailDiscountOffline(double discountValue, ESpecialOfferType specialOfferType, SalesOrderDetail salesOrderDetail, SalesOrder salesOrder)
        {
            double? discountPercentInfo = null;

            var discount = Convert.ToDecimal(discountValue);

            if (specialOfferType == ESpecialOfferType.PERCENTAGE)
            {
                discountPercentInfo = discountValue;
                discount = salesOrderDetail.SubTotal * Convert.ToDecimal(discountValue);
            }

            InternalSetDiscountSalesOrderDetailOffline(salesOrderDetail, salesOrder, discountPercentInfo, discount);

            return salesOrderDetail;
        }

        /// <summary>
        /// Applies the discount to the whole subtree first. Each child under a percentage gets its
        /// own SubTotal × rate. Under a fixed amount, the children get no discount and the line
        /// itself carries the whole amount.
        /// </summary>
        private static void InternalSetDiscountSalesOrderDetailOffline(SalesOrderDetail salesOrderDetail, SalesOrder salesOrder, double? discountPercentInfo, decimal discount)
        {
            if (salesOrderDetail.SalesOrderDetails != null && salesOrderDetail.SalesOrderDetails.Length > 0)
            {
                foreach (var soi in salesOrderDetail.SalesOrderDetails)
                {
                    if (discountPercentInfo != null)
                        InternalSetDiscountSalesOrderDetailOffline(soi, salesOrder, discountPercentInfo, soi.SubTotal * (decimal)discountPercentInfo.Value);
                    else
                        InternalSetDiscountSalesOrderDetailOffline(soi, salesOrder, null, decimal.Zero);
                }
            }

            salesOrderDetail.DiscountPercentInfo = discountPercentInfo;
            salesOrderDetail.DiscountValue = discount;
            salesOrderDetail.IsCustomized = true;

            SalesOrderDetailHelper.RefreshProperties(salesOrderDetail);

            // The recursion reaches this part once for each line in the subtree, so the order
            // status and the order refresh run once per line.
            salesOrder.Status = ESalesStatus.BEING_PREPARED;
            if (salesOrder.CashInStatus >= ECashInStatus.NONE)
                salesOrder.CashInStatus = ECashInStatus.IN_PROGRESS;

            ASSalesOrderManager.RefreshPropertiesOffline(salesOrder);
        }

        public static SalesOrderDetailResult SetSalesOrderDetailDiscount(double discountValue, ESpecialOfferType specialOfferType, SalesOrderDetail salesOrderDetail, SalesOrder salesOrder)
        {
            return new SalesOrderDetailResult()
            {
                SalesOrder = salesOrder,
                RootSalesOrderDetail = SetSalesOrderDetailDiscountOffline(discountValue, specialOfferType, salesOrderDetail, salesOrder)
            };
        }
        #endregion
        #region AddDetailToSalesOrderDetail
        /// <summary>
        /// Adds a line under the given parent; the parent must not be null. Unlike
        /// AddProductToSalesOrderOfflineAsync, the parent object is passed on directly, so it can
        /// sit at any depth. The page index becomes LevelInSet, which drives replacement of an
        /// existing choice and the merge match. Whether a matching child may absorb the quantity
        /// again depends on the SalesOrderDetailDistinct option.
        /// </summary>
        public static async Task<SalesOrderDetailResult> AddDetailToSalesOrderDetail(SalesOrder salesOrder, SalesOrderDetail parentSalesOrderDetail, SalesOrderDetail rootSalesOrderDetail, Guid productId, int detailType, decimal unitPrice, Guid? productConfigurationId, int priceType, double qty, int level, int productSetPageIndex, bool replaceExistingDetail, string guestName, string adjective1, string adjective2, string adjective3)
        {
            bool isLineMode = ASPrimarySystemConfigurationStateManager.GetSalesTypeOptionsManager().SalesTypeOptions.IsLineMode;
            var internalResult = await InternalAddProductToSalesOrderOfflineAsync(new AddSalesOrderDetailInfo()
            {
                ProductId = productId,
                UnitPrice = unitPrice,
                ProductConfigurationId = productConfigurationId,
                ForceNewSalesOrderDetail = ASPrimarySystemConfigurationStateManager.GetSalesTypeOptionsManager().SalesTypeOptions.SalesOrderDetailDistinct,
                PriceType = priceType,
                Qty = qty,
                Level = level,
                GuestName = guestName,
                DetailType = detailType,
                LevelInSet = productSetPageIndex,
                ReplaceExistingDetail = replaceExistingDetail,
                ParentSalesOrderDetailId = parentSalesOrderDetail.SalesOrderDetailId
            }, salesOrder, ASPosMachineManager.GetCurrent().Name, ASUserManager.GetCurrentUserLogin(), isLineMode, parentSalesOrderDetail, rootSalesOrderDetail);

            if (!string.IsNullOrEmpty(adjective1) || !string.IsNullOrEmpty(adjective2) || !string.IsNullOrEmpty(adjective3))
            {
                var adjectives = new List<string>();
                if (!string.IsNullOrEmpty(adjective1))
                    adjectives.Add(adjective1);
                if (!string.IsNullOrEmpty(adjective2))
                    adjectives.Add(adjective2);
                if (!string.IsNullOrEmpty(adjective3))
                    adjectives.Add(adjective3);

                InternalAddAdjectivesToSalesOrderDetail(internalResult.SalesOrderDetail, adjectives.ToArray());
            }

            // The returned root is the root given by the caller, which may be null, and the added
            // or merged line is returned separately.
            return new SalesOrderDetailResult
            {
                SalesOrder = salesOrder,
                RootSalesOrderDetail = internalResult.RootSalesOrderDetail,
                SalesOrderDetail = internalResult.SalesOrderDetail
            };
        }
        #endregion
        /// <summary>
        /// Searches every order held in memory and collects each line with the product, at any
        /// depth and whatever its status or flags.
        /// </summary>
        public static List<SalesOrderDetail> GetInMemorySalesOrderDetails(Guid productId)
        {
            var list = new List<SalesOrderDetail>();
            foreach (var so in Appx.Instance.Op.SalesOrders.GetInstances())
            {
                foreach (var item in so.SalesOrderDetails.Values)
                {
                    AddDeepSod(list, item, productId);
                }
            }
            return list;
        }

        /// <summary>
        /// Sums Qty over matching lines at Status NONE with exactly this configuration id; a null
        /// id matches only lines with no configuration. Example: lines of 2 and 1.5 at NONE and one
        /// of 4 already further along give 3.5.
        /// </summary>
        public static double GetNewQtyInMemory(Guid productId, Guid? productConfigurationId = null)
        {
            var qty = 0d;
            foreach (var item in GetInMemorySalesOrderDetails(productId))
            {
                if (item.Status == ESalesStatus.NONE && item.ProductConfigurationId == productConfigurationId)
                    qty += item.Qty;
            }

            return qty;
        }

        public static SalesOrderDetail FreeSalesOrderDetail(SalesOrderDetail salesOrderDetail, SalesOrder salesOrder)
        {
            // Passes true as the helper's last argument.
            return SalesOrderDetailHelper.FreeSalesOrderDetail(salesOrderDetail, salesOrder, true);
        }

        public static void UpdateSalesOrderDetailCompletionStatus(SalesOrder salesOrder)
        {
            // Only refreshes the order, which is where completion values are recomputed.
            ASSalesOrderManager.RefreshPropertiesOffline(salesOrder);
        }

        /// <summary>
        /// Adds each info in order, using the default machine name instead of the current machine's
        /// name used by the other add paths. An info naming a line to replace first sets that line
        /// to quantity 0, details included, so it is deleted when unsent or cancelled otherwise.
        /// Then the new line is added with its adjectives and any nested details. The returned
        /// array holds the top-level line made for each info, in input order.
        /// </summary>
        public static async Task<SalesOrderDetailsResult> AddProductsToSalesOrder(IEnumerable<AddSalesOrderDetailInfo> addInfos, SalesOrder salesOrder, SalesOrderDetail parentSalesOrderDetail, SalesOrderDetail rootSalesOrderDetail)
        {
            var posMachineName = ASPosMachineManager.GetDefaultMachineName();
            var orderUserLogin = ASUserManager.GetCurrentUserLogin();
            var isLineMode = ASPrimarySystemConfigurationStateManager.GetSalesTypeOptionsManager().SalesTypeOptions.IsLineMode;
            List<SalesOrderDetail> list = new List<SalesOrderDetail>();
            foreach (var addInfo in addInfos)
            {
                if (addInfo.SalesOrderDetailIdToReplace.HasValue)
                {
                    var sodToDelete = FindSalesOrderDetail(salesOrder, addInfo.SalesOrderDetailIdToReplace.Value);
                    if (sodToDelete != null)
                    {
                        // Passing applyToDetails true makes the children of the replaced line
                        // follow it down to 0 when it is changed in place.
                        await ChangeQtySalesOrderDetailAsync(salesOrder, sodToDelete, 0, true);
                    }
                }

                var internalResult = await InternalAddProductToSalesOrderOfflineAsync(addInfo, salesOrder, posMachineName, orderUserLogin, isLineMode, parentSalesOrderDetail, rootSalesOrderDetail);
                SalesOrderDetail salesOrderDetail = internalResult.SalesOrderDetail;

                if (!string.IsNullOrEmpty(addInfo.Adjective1) || !string.IsNullOrEmpty(addInfo.Adjective2) || !string.IsNullOrEmpty(addInfo.Adjective3))
                {
                    var adjectives = new List<string>();
                    if (!string.IsNullOrEmpty(addInfo.Adjective1))
                        adjectives.Add(addInfo.Adjective1);
                    if (!string.IsNullOrEmpty(addInfo.Adjective2))
                        adjectives.Add(addInfo.Adjective2);
                    if (!string.IsNullOrEmpty(addInfo.Adjective3))
                        adjectives.Add(addInfo.Adjective3);

                    InternalAddAdjectivesToSalesOrderDetail(internalResult.SalesOrderDetail, adjectives.ToArray());

                }

                // Nested details hang under the line just created, not under the caller's parent.
                if (addInfo.Details != null && addInfo.Details.Count > 0)
                    await AddNestedDetailsAsync(addInfo.Details, salesOrderDetail, salesOrder, posMachineName, orderUserLogin, isLineMode, rootSalesOrderDetail);
                list.Add(salesOrderDetail);
            }

            return new SalesOrderDetailsResult
            {
                SalesOrderDetails = list.ToArray(),
                SalesOrder = salesOrder
            };
        }

        /// <summary>
        /// Adds each detail info, and its own Details at any depth, as children of the given line.
        /// </summary>
        private static async Task AddNestedDetailsAsync(IEnumerable<AddSalesOrderDetailInfo> detailAddInfos, SalesOrderDetail parentSalesOrderDetail, SalesOrder salesOrder, string posMachineName, string orderUserLogin, bool isLineMode, SalesOrderDetail rootSalesOrderDetail)
        {
            // Each info's ParentSalesOrderDetailId is overwritten with the new parent's id, so the
            // info objects change as a side effect.
            foreach (var detailAddInfo in detailAddInfos)
            {
                detailAddInfo.ParentSalesOrderDetailId = parentSalesOrderDetail.SalesOrderDetailId;
                var detailResult = await InternalAddProductToSalesOrderOfflineAsync(detailAddInfo, salesOrder, posMachineName, orderUserLogin, isLineMode, parentSalesOrderDetail, rootSalesOrderDetail);
                var detailSalesOrderDetail = detailResult.SalesOrderDetail;

                if (!string.IsNullOrEmpty(detailAddInfo.Adjective1) || !string.IsNullOrEmpty(detailAddInfo.Adjective2) || !string.IsNullOrEmpty(detailAddInfo.Adjective3))
                {
                    var adjectives = new List<string>();
                    if (!string.IsNullOrEmpty(detailAddInfo.Adjective1))
                        adjectives.Add(detailAddInfo.Adjective1);
                    if (!string.IsNullOrEmpty(detailAddInfo.Adjective2))
                        adjectives.Add(detailAddInfo.Adjective2);
                    if (!string.IsNullOrEmpty(detailAddInfo.Adjective3))
                        adjectives.Add(detailAddInfo.Adjective3);

                    InternalAddAdjectivesToSalesOrderDetail(detailSalesOrderDetail, adjectives.ToArray());
                }

                // Recursion follows the Details tree to any depth, each level attached to the line
                // made one level up, with the same root passed all the way down.
                if (detailAddInfo.Details != null && detailAddInfo.Details.Count > 0)
                    await AddNestedDetailsAsync(detailAddInfo.Details, detailSalesOrderDetail, salesOrder, posMachineName, orderUserLogin, isLineMode, rootSalesOrderDetail);
            }
        }
    }
}
