/*
 * Holds the documents for one claim, split by printer slot into twelve arrays: four bar, four
 * kitchen and four prepa. The arrays are stored as data-contract members.
 * GetClaimPreparationPrinterDocuments picks arrays whose EPrintLocation bits are set, and every
 * other query builds on it: flattening to sales order details, removing duplicates by id, merging
 * documents with the same id into ClaimPreparationSalesOrder objects, and wrapping those in
 * holders. The grouping methods write back-references into the objects they return (LocalTag on
 * details, ClaimPreparationSalesOrderHolder on claim orders), so calling them again re-points
 * those references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ClaimPreparationPrinterDocumentResult
    {
        /// <summary>
        /// A null or empty string returns null without calling the helper, so callers must handle a
        /// null result.
        /// </summary>
        public static ClaimPreparationPrinterDocumentResult Deserialize(string item)
        {
            if (!string.IsNullOrEmpty(item))
                return ObjectHelper.DeserializeObject<ClaimPreparationPrinterDocumentResult>(item);
            return null;
        }

        /// <summary>
        /// Passes the item straight to the helper with no null check of its own.
        /// </summary>
        public static string Serialize(ClaimPreparationPrinterDocumentResult item)
        {
            return ObjectHelper.SerializeObject(item);
        }


        /// <summary>
        /// Each array holds one printer slot's documents. A null array and an empty array count the
        /// same in Count and in the selection below.
        /// </summary>
        [DataMember]
        public ClaimPreparationPrinterDocument[] Documents_BarPrinter1 { get; set; }
        [DataMember]
        public ClaimPreparationPrinterDocument[] Documents_BarPrinter2 { get; set; }
        [DataMember]
        public ClaimPreparationPrinterDocument[] Documents_BarPrinter3 { get; set; }
        [DataMember]
        public ClaimPreparationPrinterDocument[] Documents_BarPrinter4 { get; set; }
        [DataMember]
        public ClaimPreparationPrinterDocument[] Documents_KitchenPrinter1 { get; set; }
        [DataMember]
        public ClaimPreparationPrinterDocument[] Documents_KitchenPrinter2 { get; set; }
        [DataMember]
        public ClaimPreparationPrinterDocument[] Documents_KitchenPrinter3 { get; set; }
        [DataMember]
        public ClaimPreparationPrinterDocument[] Documents_KitchenPrinter4 { get; set; }
        [DataMember]
        public ClaimPreparationPrinterDocument[] Documents_PrepaPrinter1 { get; set; }
        [DataMember]
        public ClaimPreparationPrinterDocument[] Documents_PrepaPrinter2 { get; set; }
        [DataMember]
        public ClaimPreparationPrinterDocument[] Documents_PrepaPrinter3 { get; set; }
        [DataMember]
        public ClaimPreparationPrinterDocument[] Documents_PrepaPrinter4 { get; set; }

        /// <summary>
        /// Turns a null array into 0, so Count can add all twelve slots without null checks. The
        /// empty check gives the same 0 that Length would.
        /// </summary>
        private int GetLength(ClaimPreparationPrinterDocument[] documents)
        {
            if (documents == null || documents.Length == 0)
                return 0;
            return documents.Length;
        }

        /// <summary>
        /// Sums all twelve slots whatever the location flags are. Example: BarPrinter1 has 3,
        /// KitchenPrinter2 is null and PrepaPrinter4 has 2, giving 5.
        /// </summary>
        public int Count
        {
            get
            {
                return GetLength(this.Documents_BarPrinter1) +
                       GetLength(this.Documents_BarPrinter2) +
                       GetLength(this.Documents_BarPrinter3) +
                       GetLength(this.Documents_BarPrinter4) +
                       GetLength(this.Documents_KitchenPrinter1) +
                       GetLength(this.Documents_KitchenPrinter2) +
                       GetLength(this.Documents_KitchenPrinter3) +
                       GetLength(this.Documents_KitchenPrinter4) +
                       GetLength(this.Documents_PrepaPrinter1) +
                       GetLength(this.Documents_PrepaPrinter2) +
                       GetLength(this.Documents_PrepaPrinter3) +
                       GetLength(this.Documents_PrepaPrinter4);
            }
        }

        /// <summary>
        /// Returns a new list each call and never the arrays themselves. A slot is added only when
        /// all bits of its flag are set in printLocations. Order is bar 1 to 4, then kitchen 1 to
        /// 4, then prepa 1 to 4, keeping array order inside each slot. The same document held in
        /// two selected slots appears twice. Example: BarPrinter1 | KitchenPrinter3 yields the
        /// BarPrinter1 documents followed by the KitchenPrinter3 documents.
        /// </summary>
        public IEnumerable<ClaimPreparationPrinterDocument> GetClaimPreparationPrinterDocuments(EPrintLocation printLocations)
        {
            List<ClaimPreparationPrinterDocument> documents = new List<ClaimPreparationPrinterDocument>();
            
            // The flag test is written as (mask & X) == X, so a zero mask selects no slot at all.
            if (this.Documents_BarPrinter1 != null && this.Documents_BarPrinter1.Length > 0 && (printLocations & EPrintLocation.BarPrinter1) ==  EPrintLocation.BarPrinter1)
                documents.AddRange(this.Documents_BarPrinter1);
            if (this.Documents_BarPrinter2 != null && this.Documents_BarPrinter2.Length > 0 && (printLocations & EPrintLocation.BarPrinter2) == EPrintLocation.BarPrinter2)
                documents.AddRange(this.Documents_BarPrinter2);
            if (this.Documents_BarPrinter3 != null && this.Documents_BarPrinter3.Length > 0 && (printLocations & EPrintLocation.BarPrinter3) == EPrintLocation.BarPrinter3)
                documents.AddRange(this.Documents_BarPrinter3);
            if (this.Documents_BarPrinter4 != null && this.Documents_BarPrinter4.Length > 0 && (printLocations & EPrintLocation.BarPrinter4) == EPrintLocation.BarPrinter4)
                documents.AddRange(this.Documents_BarPrinter4);

            if (this.Documents_KitchenPrinter1 != null && this.Documents_KitchenPrinter1.Length > 0 && (printLocations & EPrintLocation.KitchenPrinter1) == EPrintLocation.KitchenPrinter1)
                documents.AddRange(this.Documents_KitchenPrinter1);
            if (this.Documents_KitchenPrinter2 != null && this.Documents_KitchenPrinter2.Length > 0 && (printLocations & EPrintLocation.KitchenPrinter2) == EPrintLocation.KitchenPrinter2)
                documents.AddRange(this.Documents_KitchenPrinter2);
            if (this.Documents_KitchenPrinter3 != null && this.Documents_KitchenPrinter3.Length > 0 && (printLocations & EPrintLocation.KitchenPrinter3) == EPrintLocation.KitchenPrinter3)
                documents.AddRange(this.Documents_KitchenPrinter3);
            if (this.Documents_KitchenPrinter4 != null && this.Documents_KitchenPrinter4.Length > 0 && (printLocations & EPrintLocation.KitchenPrinter4) == EPrintLocation.KitchenPrinter4)
                documents.AddRange(this.Documents_KitchenPrinter4);

            if (this.Documents_PrepaPrinter1 != null && this.Documents_PrepaPrinter1.Length > 0 && (printLocations & EPrintLocation.PrepaPrinter1) == EPrintLocation.PrepaPrinter1)
                documents.AddRange(this.Documents_PrepaPrinter1);
            if (this.Documents_PrepaPrinter2 != null && this.Documents_PrepaPrinter2.Length > 0 && (printLocations & EPrintLocation.PrepaPrinter2) == EPrintLocation.PrepaPrinter2)
                documents.AddRange(this.Documents_PrepaPrinter2);
            if (this.Documents_PrepaPrinter3 != null && this.Documents_PrepaPrinter3.Length > 0 && (printLocations & EPrintLocation.PrepaPrinter3) == EPrintLocation.PrepaPrinter3)
                documents.AddRange(this.Documents_PrepaPrinter3);
            if (this.Documents_PrepaPrinter4 != null && this.Documents_PrepaPrinter4.Length > 0 && (printLocations & EPrintLocation.PrepaPrinter4) == EPrintLocation.PrepaPrinter4)
                documents.AddRange(this.Documents_PrepaPrinter4);

            return documents;
        }

        /// <summary>
        /// Concatenates the details of the selected documents in document order and keeps
        /// duplicates. AddRange throws on null, so each document's SalesOrderDetails must be
        /// non-null.
        /// </summary>
        public IEnumerable<SalesOrderDetail> GetSalesOrderDetails(EPrintLocation printLocations)
        {
            var documents = this.GetClaimPreparationPrinterDocuments(printLocations);
            List<SalesOrderDetail> sods = new List<SalesOrderDetail>();
            foreach(var doc in documents)
            {
                sods.AddRange(doc.SalesOrderDetails);
            }
            return sods;
        }

        /// <summary>
        /// Keeps the first detail seen for each SalesOrderDetailId and drops later ones. Example:
        /// details with ids A, B, A give A (the first instance) and B.
        /// </summary>
        public IEnumerable<SalesOrderDetail> GetDistinctSalesOrderDetails(EPrintLocation printLocations)
        {
            Dictionary<Guid, SalesOrderDetail> results = new Dictionary<Guid, SalesOrderDetail>();
            var sods = this.GetSalesOrderDetails(printLocations);
            foreach(var sod in sods)
            {
                if (results.ContainsKey(sod.SalesOrderDetailId) == false)
                {
                    results.Add(sod.SalesOrderDetailId, sod);
                }
            }
            return results.Values;
        }


        /// <summary>
        /// Builds holders over the merged claim orders and sets each order's back-reference to its
        /// holder, which replaces any holder set by an earlier call.
        /// </summary>
        public IEnumerable<ClaimPreparationSalesOrderHolder> GetClaimPreparationSalesOrderHolders(PreparationPrinterClaimScreenOptions options)
        {
            var claimPreparationSalesOrders = this.GetClaimPreparationSalesOrders(options);
            List<ClaimPreparationSalesOrderHolder> holders = new List<ClaimPreparationSalesOrderHolder>();

            // In SalesOrder mode, claims are grouped by SalesOrder.SalesOrderId. Example: c1
            // (order X), c2 (order Y) and c3 (order X) give two holders, {c1, c3} and {c2}. In any
            // other mode, each claim gets its own holder, giving three.
            if (options.DocumentGroupMode == EPrintPreparationDocumentGroupMode.SalesOrder)
            {
                Dictionary<Guid, ClaimPreparationSalesOrderHolder> salesOrders = new Dictionary<Guid, ClaimPreparationSalesOrderHolder>();
                foreach (var claimPreparationSalesOrder in claimPreparationSalesOrders)
                {
                    if (salesOrders.ContainsKey(claimPreparationSalesOrder.SalesOrder.SalesOrderId) == false)
                    {
                        ClaimPreparationSalesOrderHolder claimPreparationSalesOrderHolder = new ClaimPreparationSalesOrderHolder();
                        claimPreparationSalesOrder.ClaimPreparationSalesOrderHolder = claimPreparationSalesOrderHolder;
                        claimPreparationSalesOrderHolder.ClaimPreparationSalesOrders.Add(claimPreparationSalesOrder);
                        salesOrders.Add(claimPreparationSalesOrder.SalesOrder.SalesOrderId, claimPreparationSalesOrderHolder);
                    }
                    else
                    {
                        claimPreparationSalesOrder.ClaimPreparationSalesOrderHolder = salesOrders[claimPreparationSalesOrder.SalesOrder.SalesOrderId];
                        salesOrders[claimPreparationSalesOrder.SalesOrder.SalesOrderId].ClaimPreparationSalesOrders.Add(claimPreparationSalesOrder);
                    }
                }
                holders.AddRange(salesOrders.Values);
            }
            else
            {
                foreach (var claimPreparationSalesOrder in claimPreparationSalesOrders)
                {
                    ClaimPreparationSalesOrderHolder claimPreparationSalesOrderHolder = new ClaimPreparationSalesOrderHolder();
                    claimPreparationSalesOrder.ClaimPreparationSalesOrderHolder = claimPreparationSalesOrderHolder;
                    claimPreparationSalesOrderHolder.ClaimPreparationSalesOrders.Add(claimPreparationSalesOrder);
                    holders.Add(claimPreparationSalesOrderHolder);
                }
            }
            return holders;
        }

        /// <summary>
        /// Merges the documents from options.PrintLocations by ClaimPreparationPrinterDocumentId,
        /// visiting them by ascending ClaimDate. The earliest document for an id therefore fixes
        /// ClaimDate, Level and PrintLocations. A second pass over SyncPrintLocations then attaches
        /// sync details to ids that are already known.
        /// </summary>
        public IEnumerable<ClaimPreparationSalesOrder> GetClaimPreparationSalesOrders(PreparationPrinterClaimScreenOptions options)
        {
            Dictionary<string, ClaimPreparationSalesOrder> claimSalesOrders = new Dictionary<string, ClaimPreparationSalesOrder>();
            var docs = this.GetClaimPreparationPrinterDocuments(options.PrintLocations);
            // OrderBy is a stable sort, so documents with equal ClaimDate keep the slot order
            // given by GetClaimPreparationPrinterDocuments.
            foreach (var doc in docs.OrderBy(it => it.ClaimDate))
            {
                if (claimSalesOrders.ContainsKey(doc.ClaimPreparationPrinterDocumentId) == false)
                {
                    // Level stays null in SalesOrder mode. Otherwise it comes from the earliest
                    // document.
                    claimSalesOrders.Add(doc.ClaimPreparationPrinterDocumentId, new ClaimPreparationSalesOrder()
                    {
                        Options = options,
                        ClaimPreparationPrinterDocumentId = doc.ClaimPreparationPrinterDocumentId,
                        PrintLocations = options.PrintLocations,
                        Level = options.DocumentGroupMode == EPrintPreparationDocumentGroupMode.SalesOrder ? null : doc.Level,
                        ClaimDate = doc.ClaimDate,
                        SalesOrder = doc.SalesOrder,
                    });

                    var claimSalesOrder = claimSalesOrders[doc.ClaimPreparationPrinterDocumentId];
                    // This replaces the options.PrintLocations value set in the initializer, so
                    // the claim ends up with the first document's own PrintLocation. Later
                    // documents with the same id leave it unchanged.
                    claimSalesOrder.PrintLocations = doc.PrintLocation;
                    foreach (var sod in doc.SalesOrderDetails)
                    {
                        // Details are deduplicated per claim by SalesOrderDetailId, and only the
                        // instance kept gets its LocalTag pointed at this claim order.
                        if (claimSalesOrder.SalesOrderDetails.ContainsKey(sod.SalesOrderDetailId) == false)
                        {
                            sod.LocalTag = claimSalesOrder;
                            claimSalesOrder.SalesOrderDetails.Add(sod.SalesOrderDetailId, sod);
                        }
                    }
                }
                else
                {
                    var claimSalesOrder = claimSalesOrders[doc.ClaimPreparationPrinterDocumentId];
                    // The SalesOrder snapshot is swapped only for a strictly newer xModifiedDate,
                    // so on a tie the earlier document's SalesOrder stays. Example: stored 10:00
                    // and incoming 10:05 gives the incoming one; stored 10:05 and incoming 10:05
                    // keeps the stored one.
                    if (claimSalesOrder.SalesOrder.xModifiedDate < doc.SalesOrder.xModifiedDate) claimSalesOrder.SalesOrder = doc.SalesOrder;
                    foreach (var sod in doc.SalesOrderDetails)
                    {
                        // This is the same first-wins merge as for a new id, so details from later
                        // documents only add ids that are not yet present.
                        if (claimSalesOrder.SalesOrderDetails.ContainsKey(sod.SalesOrderDetailId) == false)
                        {
                            sod.LocalTag = claimSalesOrder;
                            claimSalesOrder.SalesOrderDetails.Add(sod.SalesOrderDetailId, sod);
                        }
                    }
                }
            }

            // Sync documents are not sorted, and a document id that the first pass did not create
            // is skipped. This pass never creates a claim order.
            var syncDocs = this.GetClaimPreparationPrinterDocuments(options.SyncPrintLocations);
            foreach (var syncDoc in syncDocs)
            {
                if (claimSalesOrders.ContainsKey(syncDoc.ClaimPreparationPrinterDocumentId))
                {
                    var claimSalesOrder = claimSalesOrders[syncDoc.ClaimPreparationPrinterDocumentId];
                    foreach (var sod in syncDoc.SalesOrderDetails)
                    {
                        // Sync details are deduplicated by id into their own dictionary, and their
                        // LocalTag is left untouched.
                        if (claimSalesOrder.SyncSalesOrderDetails.ContainsKey(sod.SalesOrderDetailId) == false)
                        {
                            claimSalesOrder.SyncSalesOrderDetails.Add(sod.SalesOrderDetailId, sod);
                        }
                    }
                }
            }

            // Returns the dictionary's value collection directly, not a copy.
            return claimSalesOrders.Values;
        }

        /// <summary>
        /// Set to the local time when the object is constructed.
        /// </summary>
        [DataMember]
        public DateTime xModifiedDate { get; set; } = DateTime.Now;
    }
}
