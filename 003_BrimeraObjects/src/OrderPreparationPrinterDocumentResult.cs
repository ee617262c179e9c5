/*
 * Collects the print documents and pending sales-order ids produced for twelve preparation printer
 * slots (four bar, four kitchen, four prepa) and regroups them for an order screen. Every
 * selection method tests an EPrintLocation flag set against each slot, always in bar, kitchen,
 * prepa order, so one combined flag value selects several slots at once.
 * GetOrderPreparationSalesOrders builds one OrderPreparationSalesOrder per printer-document id,
 * splits details into levels through AddSalesOrderDetailsInLevel, and attaches sync details picked
 * by a second flag set. GetOrderPreparationSalesOrderHolders wraps those results, either merging
 * them per sales order or making one holder per document. Regular details are cloned, but sync
 * details taken from the arrays get their LocalTag reassigned on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Collections;

namespace Brimera.Objects
{
    /// <summary>
    /// Serializable result that carries one document array and one pending-id array per printer
    /// slot; any array may be null, and every reader below treats null and empty alike.
    /// </summary>
    [DataContract]
    public class OrderPreparationPrinterDocumentResult
    {
        /// <summary>
        /// Set to the local time at construction; a deserialized payload that carries this member
        /// replaces it.
        /// </summary>
        [DataMember]
        public DateTime xModifiedDate { get; set; } = DateTime.Now;

        /// <summary>
        /// Returns null for a null or empty string instead of calling the deserializer, so callers
        /// must check the result for null.
        /// </summary>
        public static OrderPreparationPrinterDocumentResult Deserialize(String item)
        {
            if(!string.IsNullOrEmpty(item))
                return ObjectHelper.DeserializeObject<OrderPreparationPrinterDocumentResult>(item);
            return null;
        }

        public static String Serialize(OrderPreparationPrinterDocumentResult item)
        {
            return ObjectHelper.SerializeObject(item);
        }

        /// <summary>
        /// Each Documents_* array holds the documents for one printer slot, and the flag of the
        /// same name selects it in the methods below.
        /// </summary>
        [DataMember]
        public OrderPreparationPrinterDocument[] Documents_BarPrinter1 { get; set; }

        [DataMember]
        public OrderPreparationPrinterDocument[] Documents_BarPrinter2 { get; set; }

        [DataMember]
        public OrderPreparationPrinterDocument[] Documents_BarPrinter3 { get; set; }

        [DataMember]
        public OrderPreparationPrinterDocument[] Documents_BarPrinter4 { get; set; }

        [DataMember]
        public OrderPreparationPrinterDocument[] Documents_KitchenPrinter1 { get; set; }

        [DataMember]
        public OrderPreparationPrinterDocument[] Documents_KitchenPrinter2 { get; set; }

        [DataMember]
        public OrderPreparationPrinterDocument[] Documents_KitchenPrinter3 { get; set; }

        [DataMember]
        public OrderPreparationPrinterDocument[] Documents_KitchenPrinter4 { get; set; }

        [DataMember]
        public OrderPreparationPrinterDocument[] Documents_PrepaPrinter1 { get; set; }

        [DataMember]
        public OrderPreparationPrinterDocument[] Documents_PrepaPrinter2 { get; set; }

        [DataMember]
        public OrderPreparationPrinterDocument[] Documents_PrepaPrinter3 { get; set; }

        [DataMember]
        public OrderPreparationPrinterDocument[] Documents_PrepaPrinter4 { get; set; }

        /// <summary>
        /// Each AllPendingSalesOrderIds_* array is read only by GetDistinctSalesOrderIds, selected
        /// by the flag of the same name.
        /// </summary>
        [DataMember]
        public Guid[] AllPendingSalesOrderIds_BarPrinter1 { get; set; }

        [DataMember]
        public Guid[] AllPendingSalesOrderIds_BarPrinter2 { get; set; }

        [DataMember]
        public Guid[] AllPendingSalesOrderIds_BarPrinter3 { get; set; }

        [DataMember]
        public Guid[] AllPendingSalesOrderIds_BarPrinter4 { get; set; }

        [DataMember]
        public Guid[] AllPendingSalesOrderIds_KitchenPrinter1 { get; set; }

        [DataMember]
        public Guid[] AllPendingSalesOrderIds_KitchenPrinter2 { get; set; }

        [DataMember]
        public Guid[] AllPendingSalesOrderIds_KitchenPrinter3 { get; set; }

        [DataMember]
        public Guid[] AllPendingSalesOrderIds_KitchenPrinter4 { get; set; }

        [DataMember]
        public Guid[] AllPendingSalesOrderIds_PrepaPrinter1 { get; set; }

        [DataMember]
        public Guid[] AllPendingSalesOrderIds_PrepaPrinter2 { get; set; }

        [DataMember]
        public Guid[] AllPendingSalesOrderIds_PrepaPrinter3 { get; set; }

        [DataMember]
        public Guid[] AllPendingSalesOrderIds_PrepaPrinter4 { get; set; }

        /// <summary>
        /// Maps a null or empty array to 0, so Count never throws on an unfilled slot.
        /// </summary>
        private int GetLength(OrderPreparationPrinterDocument[] documents)
        {
            if (documents == null || documents.Length == 0)
                return 0;

            return documents.Length;
        }
        /// <summary>
        /// Total number of documents across all twelve slots, ignoring any flags; a document
        /// repeated in two slots is counted twice.
        /// </summary>
        public int Count
        {
            get
            {
                return GetLength(Documents_BarPrinter1) + GetLength(Documents_BarPrinter2)
                    + GetLength(Documents_BarPrinter3) + GetLength(Documents_BarPrinter4)
                    + GetLength(Documents_KitchenPrinter1) + GetLength(Documents_KitchenPrinter2)
                    + GetLength(Documents_KitchenPrinter3) + GetLength(Documents_KitchenPrinter4)
                    + GetLength(Documents_PrepaPrinter1) + GetLength(Documents_PrepaPrinter2)
                        + GetLength(Documents_PrepaPrinter3) + GetLength(Documents_PrepaPrinter4);
            }
        }
        /// <summary>
        /// Concatenates the pending ids of every slot whose flag is set in printLocations, then
        /// removes duplicates; passing a value with no flags set returns an empty list.
        /// </summary>
        public List<Guid> GetDistinctSalesOrderIds(EPrintLocation printLocations)
        {
            List<Guid> salesOrderIds = new List<Guid>();

            // The AND-and-compare test is true only when every bit of the slot's flag is present
            // in printLocations, so combined values such as BarPrinter1 | KitchenPrinter2 select
            // both slots.
            if ((printLocations & EPrintLocation.BarPrinter1) == EPrintLocation.BarPrinter1)
            {
                if (AllPendingSalesOrderIds_BarPrinter1 != null && AllPendingSalesOrderIds_BarPrinter1.Length > 0)
                {
                    salesOrderIds.AddRange(AllPendingSalesOrderIds_BarPrinter1);
                }

            }
            if ((printLocations & EPrintLocation.BarPrinter2) == EPrintLocation.BarPrinter2)
            {
                if (AllPendingSalesOrderIds_BarPrinter2 != null && AllPendingSalesOrderIds_BarPrinter2.Length > 0)
                {
                    salesOrderIds.AddRange(AllPendingSalesOrderIds_BarPrinter2);
                }
            }
            if ((printLocations & EPrintLocation.BarPrinter3) == EPrintLocation.BarPrinter3)
            {
                if (AllPendingSalesOrderIds_BarPrinter3 != null && AllPendingSalesOrderIds_BarPrinter3.Length > 0)
                {
                    salesOrderIds.AddRange(AllPendingSalesOrderIds_BarPrinter3);
                }
            }
            if ((printLocations & EPrintLocation.BarPrinter4) == EPrintLocation.BarPrinter4)
            {
                if (AllPendingSalesOrderIds_BarPrinter4 != null && AllPendingSalesOrderIds_BarPrinter4.Length > 0)
                {
                    salesOrderIds.AddRange(AllPendingSalesOrderIds_BarPrinter4);
                }
            }
            if ((printLocations & EPrintLocation.KitchenPrinter1) == EPrintLocation.KitchenPrinter1)
            {
                if (AllPendingSalesOrderIds_KitchenPrinter1 != null && AllPendingSalesOrderIds_KitchenPrinter1.Length > 0)
                {
                    salesOrderIds.AddRange(AllPendingSalesOrderIds_KitchenPrinter1);
                }
            }
            if ((printLocations & EPrintLocation.KitchenPrinter2) == EPrintLocation.KitchenPrinter2)
            {
                if (AllPendingSalesOrderIds_KitchenPrinter2 != null && AllPendingSalesOrderIds_KitchenPrinter2.Length > 0)
                {
                    salesOrderIds.AddRange(AllPendingSalesOrderIds_KitchenPrinter2);
                }
            }
            if ((printLocations & EPrintLocation.KitchenPrinter3) == EPrintLocation.KitchenPrinter3)
            {
                if (AllPendingSalesOrderIds_KitchenPrinter3 != null && AllPendingSalesOrderIds_KitchenPrinter3.Length > 0)
                {
                    salesOrderIds.AddRange(AllPendingSalesOrderIds_KitchenPrinter3);
                }
            }
            if ((printLocations & EPrintLocation.KitchenPrinter4) == EPrintLocation.KitchenPrinter4)
            {
                if (AllPendingSalesOrderIds_KitchenPrinter4 != null && AllPendingSalesOrderIds_KitchenPrinter4.Length > 0)
                {
                    salesOrderIds.AddRange(AllPendingSalesOrderIds_KitchenPrinter4);
                }
            }
            if ((printLocations & EPrintLocation.PrepaPrinter1) == EPrintLocation.PrepaPrinter1)
            {
                if (AllPendingSalesOrderIds_PrepaPrinter1 != null && AllPendingSalesOrderIds_PrepaPrinter1.Length > 0)
                {
                    salesOrderIds.AddRange(AllPendingSalesOrderIds_PrepaPrinter1);
                }
            }
            if ((printLocations & EPrintLocation.PrepaPrinter2) == EPrintLocation.PrepaPrinter2)
            {
                if (AllPendingSalesOrderIds_PrepaPrinter2 != null && AllPendingSalesOrderIds_PrepaPrinter2.Length > 0)
                {
                    salesOrderIds.AddRange(AllPendingSalesOrderIds_PrepaPrinter2);
                }
            }
            if ((printLocations & EPrintLocation.PrepaPrinter3) == EPrintLocation.PrepaPrinter3)
            {
                if (AllPendingSalesOrderIds_PrepaPrinter3 != null && AllPendingSalesOrderIds_PrepaPrinter3.Length > 0)
                {
                    salesOrderIds.AddRange(AllPendingSalesOrderIds_PrepaPrinter3);
                }
            }
            if ((printLocations & EPrintLocation.PrepaPrinter4) == EPrintLocation.PrepaPrinter4)
            {
                if (AllPendingSalesOrderIds_PrepaPrinter4 != null && AllPendingSalesOrderIds_PrepaPrinter4.Length > 0)
                {
                    salesOrderIds.AddRange(AllPendingSalesOrderIds_PrepaPrinter4);
                }
            }

            // Distinct keeps the first occurrence, so an id pending on BarPrinter1 and
            // KitchenPrinter1 appears once, at its bar position.
            return salesOrderIds.Distinct().ToList();
        }
        /// <summary>
        /// Returns a new list with the selected slots' documents in the fixed order bar 1–4,
        /// kitchen 1–4, prepa 1–4; a document object stored in two selected slots appears twice.
        /// </summary>
        public IEnumerable<OrderPreparationPrinterDocument> GetOrderPreparationPrinterDocuments(EPrintLocation printLocations)
        {
            List<OrderPreparationPrinterDocument> documents = new List<OrderPreparationPrinterDocument>();

            // Null or empty slots are skipped before the flag test, so an unfilled array never
            // reaches AddRange.
            if (Documents_BarPrinter1 != null && Documents_BarPrinter1.Length > 0 && (printLocations & EPrintLocation.BarPrinter1) == EPrintLocation.BarPrinter1)
            {
                documents.AddRange(Documents_BarPrinter1);
            }
            if (Documents_BarPrinter2 != null && Documents_BarPrinter2.Length > 0 && (printLocations & EPrintLocation.BarPrinter2) == EPrintLocation.BarPrinter2)
            {
                documents.AddRange(Documents_BarPrinter2);
            }
            if (Documents_BarPrinter3 != null && Documents_BarPrinter3.Length > 0 && (printLocations & EPrintLocation.BarPrinter3) == EPrintLocation.BarPrinter3)
            {
                documents.AddRange(Documents_BarPrinter3);
            }
            if (Documents_BarPrinter4 != null && Documents_BarPrinter4.Length > 0 && (printLocations & EPrintLocation.BarPrinter4) == EPrintLocation.BarPrinter4)
            {
                documents.AddRange(Documents_BarPrinter4);
            }
            if (Documents_KitchenPrinter1 != null && Documents_KitchenPrinter1.Length > 0 && (printLocations & EPrintLocation.KitchenPrinter1) == EPrintLocation.KitchenPrinter1)
            {
                documents.AddRange(Documents_KitchenPrinter1);
            }
            if (Documents_KitchenPrinter2 != null && Documents_KitchenPrinter2.Length > 0 && (printLocations & EPrintLocation.KitchenPrinter2) == EPrintLocation.KitchenPrinter2)
            {
                documents.AddRange(Documents_KitchenPrinter2);
            }
            if (Documents_KitchenPrinter3 != null && Documents_KitchenPrinter3.Length > 0 && (printLocations & EPrintLocation.KitchenPrinter3) == EPrintLocation.KitchenPrinter3)
            {
                documents.AddRange(Documents_KitchenPrinter3);
            }
            if (Documents_KitchenPrinter4 != null && Documents_KitchenPrinter4.Length > 0 && (printLocations & EPrintLocation.KitchenPrinter4) == EPrintLocation.KitchenPrinter4)
            {
                documents.AddRange(Documents_KitchenPrinter4);
            }

            if (Documents_PrepaPrinter1 != null && Documents_PrepaPrinter1.Length > 0 && (printLocations & EPrintLocation.PrepaPrinter1) == EPrintLocation.PrepaPrinter1)
            {
                documents.AddRange(Documents_PrepaPrinter1);
            }
            if (Documents_PrepaPrinter2 != null && Documents_PrepaPrinter2.Length > 0 && (printLocations & EPrintLocation.PrepaPrinter2) == EPrintLocation.PrepaPrinter2)
            {
                documents.AddRange(Documents_PrepaPrinter2);
            }
            if (Documents_PrepaPrinter3 != null && Documents_PrepaPrinter3.Length > 0 && (printLocations & EPrintLocation.PrepaPrinter3) == EPrintLocation.PrepaPrinter3)
            {
                documents.AddRange(Documents_PrepaPrinter3);
            }
            if (Documents_PrepaPrinter4 != null && Documents_PrepaPrinter4.Length > 0 && (printLocations & EPrintLocation.PrepaPrinter4) == EPrintLocation.PrepaPrinter4)
            {
                documents.AddRange(Documents_PrepaPrinter4);
            }

            return documents;
        }
        /// <summary>
        /// Flattens the SalesOrderDetails of every selected document, keeping duplicates and the
        /// document order from GetOrderPreparationPrinterDocuments.
        /// </summary>
        public IEnumerable<SalesOrderDetail> GetSalesOrderDetails(EPrintLocation printLocations)
        {
            var documents = GetOrderPreparationPrinterDocuments(printLocations);
            List<SalesOrderDetail> salesOrderDetails = new List<SalesOrderDetail>();
            foreach (var document in documents)
            {
                salesOrderDetails.AddRange(document.SalesOrderDetails);
            }
            return salesOrderDetails;
        }
        /// <summary>
        /// Gathers the parent details of the selected documents, keyed by SalesOrderDetailId so
        /// each parent is returned once.
        /// </summary>
        public IEnumerable<SalesOrderDetail> GeParentSalesOrderDetails(EPrintLocation printLocations)
        {
            var documents = GetOrderPreparationPrinterDocuments(printLocations);
            Dictionary<Guid, SalesOrderDetail> parentSalesOrderDetails = new Dictionary<Guid, SalesOrderDetail>();
            foreach (var document in documents)
            {
                if (document.ParentSalesOrderDetails != null && document.ParentSalesOrderDetails.Count > 0)
                {
                    foreach (var parentSalesOrderDetail in document.ParentSalesOrderDetails)
                    {
                        // When two documents share a parent id, the first one met in slot order is
                        // kept and later copies are dropped.
                        if (!parentSalesOrderDetails.ContainsKey(parentSalesOrderDetail.SalesOrderDetailId))
                            parentSalesOrderDetails.Add(parentSalesOrderDetail.SalesOrderDetailId, parentSalesOrderDetail);
                    }
                }

            }
            return parentSalesOrderDetails.Values;
        }

        /// <summary>
        /// Builds screen holders from GetOrderPreparationSalesOrders; the options'
        /// DocumentGroupMode decides whether documents of the same sales order are merged or kept
        /// apart.
        /// </summary>
        public IEnumerable<OrderPreparationSalesOrderHolder> GetOrderPreparationSalesOrderHolders(PreparationPrinterOrderScreenOptions options)
        {
            var documents = GetOrderPreparationSalesOrders(options);
            List<OrderPreparationSalesOrderHolder> holders = new List<OrderPreparationSalesOrderHolder>();
            // SalesOrder mode: one holder per SalesOrderId, and every later document for that
            // order is folded into the first document the holder received.
            if (options.DocumentGroupMode == EPrintPreparationDocumentGroupMode.SalesOrder)
            {
                Dictionary<Guid, OrderPreparationSalesOrderHolder> items = new Dictionary<Guid, OrderPreparationSalesOrderHolder>();
                foreach (var document in documents)
                {
                    // The first document seen for a sales order becomes the holder's only entry in
                    // OrderPreparationSalesOrders, and its SalesOrderId string becomes the holder
                    // Id.
                    if (!items.ContainsKey(document.SalesOrder.SalesOrderId))
                    {
                        OrderPreparationSalesOrderHolder holder = new OrderPreparationSalesOrderHolder();
                        document.OrderPreparationSalesOrderHolder = holder;
                        holder.OrderPreparationSalesOrders.Add(document);
                        holder.Id = document.SalesOrder.SalesOrderId.ToString();
                        items.Add(document.SalesOrder.SalesOrderId, holder);
                    }
                    else
                    {
                        // A later document is not added to the holder's list, but it still points
                        // back to the holder, so it reaches the same holder as the first one.
                        OrderPreparationSalesOrderHolder holder = items[document.SalesOrder.SalesOrderId];
                        document.OrderPreparationSalesOrderHolder = holder;
                        var firstDocument = holder.OrderPreparationSalesOrders.FirstOrDefault();
                        // The merged document's SalesOrder replaces the first one's whatever their
                        // modification dates, so the last document merged for an order decides
                        // which SalesOrder is shown.
                        firstDocument.SalesOrder = document.SalesOrder;

                        // Each level of the later document is matched by Level number against the
                        // first document's levels; a match is merged in place, otherwise the level
                        // is moved over whole.
                        foreach (var newLevel in document.OrderPreparationSalesOrderLevels.ToArray())
                        {
                            document.OrderPreparationSalesOrderHolder = holder;
                            var existingLevel = firstDocument.OrderPreparationSalesOrderLevels.Where(it => it.Level == newLevel.Level).FirstOrDefault();
                            if (existingLevel != null)
                            {
                                // The printer-document ids of both levels are combined on the
                                // surviving level so it still lists every source document.
                                existingLevel.MergeOrderPreparationPrinterDocumentIds(newLevel.OrderPreparationPrinterDocumentIds);
                                foreach(var detail in newLevel.SalesOrderDetails.Values.ToArray())
                                {
                                    // Every incoming detail is re-tagged with the surviving level,
                                    // including those whose entry already exists, so LocalTag
                                    // never points at the discarded level.
                                    detail.LocalTag = existingLevel;
                                    if (existingLevel.SalesOrderDetails.ContainsKey(detail.SalesOrderDetailId))
                                    {
                                        var existingSalesOrderDetail = existingLevel.SalesOrderDetails[detail.SalesOrderDetailId];
                                        // Duplicate detail ids keep the smaller SendStatus; for
                                        // example, existing 2 and incoming 1 leave 1 on the
                                        // surviving detail.
                                        if (detail.SendStatus < existingSalesOrderDetail.SendStatus)
                                            existingSalesOrderDetail.SendStatus = detail.SendStatus;
                                        // The incoming detail's child details are appended to the
                                        // existing entry's children, so an entry with 2 children
                                        // merged with one that has 1 ends with 3; children are not
                                        // deduplicated.
                                        List<SalesOrderDetail> modifierDetails = existingLevel.SalesOrderDetails[detail.SalesOrderDetailId].SalesOrderDetails.ToList();
                                        modifierDetails.AddRange(detail.SalesOrderDetails);
                                        existingLevel.SalesOrderDetails[detail.SalesOrderDetailId].SalesOrderDetails = modifierDetails.ToArray();
                                    }
                                    else
                                    {
                                        existingLevel.SalesOrderDetails.Add(detail.SalesOrderDetailId, detail);
                                    }
                                }
                                // Sync details are only added when their id is new to the
                                // surviving level; the first copy wins and nothing is merged into
                                // it.
                                foreach (var syncDetail in newLevel.SyncSalesOrderDetails.Values.ToArray())
                                {
                                    if (!existingLevel.SyncSalesOrderDetails.ContainsKey(syncDetail.SalesOrderDetailId))
                                    {
                                        syncDetail.LocalTag = existingLevel;
                                        existingLevel.SyncSalesOrderDetails.Add(syncDetail.SalesOrderDetailId, syncDetail);
                                    }
                                }
                            }
                            else
                            {
                                // An unmatched level is re-parented to the first document before
                                // being added so its back link stays consistent.
                                newLevel.OrderPreparationSalesOrder = firstDocument;
                                firstDocument.OrderPreparationSalesOrderLevels.Add(newLevel);
                                // The level list is re-sorted after each insertion, by Level and
                                // then by OrderDate, so the first document's levels remain in
                                // ascending level order.
                                firstDocument.OrderPreparationSalesOrderLevels = firstDocument.OrderPreparationSalesOrderLevels.OrderBy(it => it.Level).ThenBy(it => it.OrderDate).ToList();
                            }
                        }
                    }

                }
                holders.AddRange(items.Values);
            }
            else
            {
                // Any other group mode: each document gets its own holder and is never merged with
                // others.
                foreach (var document in documents)
                {
                    OrderPreparationSalesOrderHolder holder = new OrderPreparationSalesOrderHolder();
                    document.OrderPreparationSalesOrderHolder = holder;
                    holder.OrderPreparationSalesOrders.Add(document);
                    // The Id joins the document ids returned by the holder with "|", so a document
                    // built from two printer documents gets both ids in its key.
                    holder.Id = string.Join("|", holder.GetOrderPreparationDocumentIds().ToArray());
                    holders.Add(holder);
                }
            }
            return holders;
        }

        /// <summary>
        /// Groups the documents selected by options.PrintLocations into one
        /// OrderPreparationSalesOrder per OrderPreparationPrinterDocumentId, splits their details
        /// into levels, then adds sync details from documents selected by
        /// options.SyncPrintLocations.
        /// </summary>
        public IEnumerable<OrderPreparationSalesOrder> GetOrderPreparationSalesOrders(PreparationPrinterOrderScreenOptions options)
        {
            Dictionary<string, OrderPreparationSalesOrder> documents = new Dictionary<string, OrderPreparationSalesOrder>();

            var orderDocuments = GetOrderPreparationPrinterDocuments(options.PrintLocations);
            // Documents are processed by ascending OrderDate (ties keep slot order), so the oldest
            // copy of an id creates the entry and its dates seed each new level.
            foreach(var orderDocument in orderDocuments.OrderBy(it=>it.OrderDate))
            {
                // The dictionary is keyed by the printer-document id, so the same document found
                // in several slots collapses into one entry.
                if (!documents.ContainsKey(orderDocument.OrderPreparationPrinterDocumentId))
                {
                    // PrintLocations is first taken from the options and then replaced by the
                    // document's own PrintLocation; later copies with the same id do not change
                    // it.
                    documents.Add(orderDocument.OrderPreparationPrinterDocumentId, new OrderPreparationSalesOrder() { Options = options, PrintLocations = options.PrintLocations, SalesOrder = orderDocument.SalesOrder });
                    var document = documents[orderDocument.OrderPreparationPrinterDocumentId];
                    document.PrintLocations = orderDocument.PrintLocation;
                    // Details are grouped by Level in ascending order; each group either reuses
                    // the entry's level with that number or creates it stamped with this
                    // document's OrderDate and PositionDate.
                    foreach (var group in orderDocument.SalesOrderDetails.GroupBy(it=>it.Level).OrderBy(it=>it.Key))
                    {
                        var level = document.OrderPreparationSalesOrderLevels.Where(it => it.Level == group.Key).FirstOrDefault();
                        if (level == null)
                        {
                            level = new OrderPreparationSalesOrderLevel();
                            level.OrderDate = orderDocument.OrderDate;
                            level.PositionDate = orderDocument.PositionDate;
                            level.Level = group.Key;
                            level.OrderPreparationSalesOrder = document;
                            document.OrderPreparationSalesOrderLevels.Add(level);
                        }
                        var orderDetails = group.ToList();
                        // The group's details are cloned into the level, merging children of
                        // duplicate ids, so the details stored in the source arrays are not
                        // attached to the level.
                        AddSalesOrderDetailsInLevel(level, orderDetails);
                        // The document id is recorded on a level only once, and only when the
                        // level holds at least one detail after the merge.
                        if (!level.OrderPreparationPrinterDocumentIds.Contains(orderDocument.OrderPreparationPrinterDocumentId))
                            if(level.SalesOrderDetails.Count > 0)
                                level.OrderPreparationPrinterDocumentIds.Add(orderDocument.OrderPreparationPrinterDocumentId);
                    }
                    // Parent details of each copy are passed on to the entry as well, so every
                    // slot's parents reach the same entry.
                    document.AddToParentSalesOrderDetails(orderDocument.ParentSalesOrderDetails);
                }
                else
                {
                    // A repeated id reuses the existing entry; its details are merged into the
                    // same levels exactly as for the first copy.
                    var document = documents[orderDocument.OrderPreparationPrinterDocumentId];

                    //il faut conserver uniquement le salesOrder dont la date de modification est la plus fraiche
                    if (document.SalesOrder.xModifiedDate < orderDocument.SalesOrder.xModifiedDate)
                        document.SalesOrder = orderDocument.SalesOrder;

                    // The same level building as the first copy: a level missing for this Level
                    // number is created with this copy's dates, since the earlier copy did not
                    // have it.
                    foreach (var group in orderDocument.SalesOrderDetails.GroupBy(it => it.Level).OrderBy(it=>it.Key))
                    {
                        var level = document.OrderPreparationSalesOrderLevels.Where(it => it.Level == group.Key).FirstOrDefault();
                        if(level == null)
                        {
                            level = new OrderPreparationSalesOrderLevel();
                            level.Level = group.Key;
                            level.OrderDate = orderDocument.OrderDate;
                            level.PositionDate = orderDocument.PositionDate;
                            level.OrderPreparationSalesOrder = document;
                            document.OrderPreparationSalesOrderLevels.Add(level);
                        }
                        var orderDetails = group.ToList();
                        AddSalesOrderDetailsInLevel(level, orderDetails);
                        if (!level.OrderPreparationPrinterDocumentIds.Contains(orderDocument.OrderPreparationPrinterDocumentId))
                            if (level.SalesOrderDetails.Count > 0)
                                level.OrderPreparationPrinterDocumentIds.Add(orderDocument.OrderPreparationPrinterDocumentId);
                    }
                    document.AddToParentSalesOrderDetails(orderDocument.ParentSalesOrderDetails);

                }
            }

            // Sync documents only enrich entries already built above; a sync document whose id was
            // not selected by PrintLocations is ignored.
            var syncDocuments = GetOrderPreparationPrinterDocuments(options.SyncPrintLocations);
            foreach (var syncDocument in syncDocuments)
            {
                if (documents.ContainsKey(syncDocument.OrderPreparationPrinterDocumentId))
                {
                    var document = documents[syncDocument.OrderPreparationPrinterDocumentId];
                    // Sync details are grouped by Level without sorting; the final sort below puts
                    // the levels in order.
                    foreach (var group in syncDocument.SalesOrderDetails.GroupBy(it=>it.Level))
                    {
                        var level = document.OrderPreparationSalesOrderLevels.Where(it => it.Level == group.Key).FirstOrDefault();
                        // A level holding only sync details can be created here, and its
                        // SalesOrderDetails stay empty with no document id recorded.
                        if (level == null)
                        {
                            level = new OrderPreparationSalesOrderLevel();
                            level.OrderDate = syncDocument.OrderDate;
                            level.PositionDate = syncDocument.PositionDate;
                            level.Level = group.Key;
                            level.OrderPreparationSalesOrder = document;
                            document.OrderPreparationSalesOrderLevels.Add(level);
                        }
                        foreach (var syncSalesOrderDetail in group)
                        {
                            // Sync details are stored without cloning, first copy wins, and their
                            // LocalTag is set on the object from the source array.
                            if (!level.SyncSalesOrderDetails.ContainsKey(syncSalesOrderDetail.SalesOrderDetailId))
                            {
                                syncSalesOrderDetail.LocalTag = level;
                                level.SyncSalesOrderDetails.Add(syncSalesOrderDetail.SalesOrderDetailId, syncSalesOrderDetail);
                            }
                        }
                    }
                }
            }
            // Levels are sorted by Level number once all passes are done, because both passes
            // append new levels at the end.
            foreach(var item in documents.Values)
            {
                item.OrderPreparationSalesOrderLevels = item.OrderPreparationSalesOrderLevels.OrderBy(it => it.Level).ToList();
            }
            return documents.Values;
        }


        /// <summary>
        /// Merges one level group of details into orderLevel by cloning each detail and keying it
        /// by SalesOrderDetailId.
        /// </summary>
        public static void AddSalesOrderDetailsInLevel(OrderPreparationSalesOrderLevel orderLevel, List<SalesOrderDetail> salesOrderDetailsInLevel)
        {
            foreach (var localDetailInLevel in salesOrderDetailsInLevel)
            {
                // Details from another level are skipped, so a caller may pass a mixed list and
                // only matching entries are taken.
                if (localDetailInLevel.Level != orderLevel.Level)
                    continue;
                // The clone is what gets stored or merged, so later changes to the level's details
                // do not touch the caller's list.
                SalesOrderDetail localDetailInLevelClone = SalesOrderDetail.Clone(localDetailInLevel);
                // A new id is added with its LocalTag pointing at this level; an id already
                // present keeps its first clone.
                if (!orderLevel.SalesOrderDetails.ContainsKey(localDetailInLevelClone.SalesOrderDetailId))
                {
                    localDetailInLevelClone.LocalTag = orderLevel;
                    orderLevel.SalesOrderDetails.Add(localDetailInLevelClone.SalesOrderDetailId, localDetailInLevelClone);
                }
                else
                {
                    // For a repeated id only the clone's child details are kept, appended after
                    // the existing ones; for example, children [a, b] plus [c] become [a, b, c].
                    List<SalesOrderDetail> modifierDetails = orderLevel.SalesOrderDetails[localDetailInLevelClone.SalesOrderDetailId].SalesOrderDetails.ToList();
                    modifierDetails.AddRange(localDetailInLevelClone.SalesOrderDetails);
                    orderLevel.SalesOrderDetails[localDetailInLevelClone.SalesOrderDetailId].SalesOrderDetails = modifierDetails.ToArray();
                }
            }
        }

    }
}
