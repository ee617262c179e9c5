/*
 * Holds one day of till figures: sales grouped by category, cash taken in from sales, from cash
 * control and from the cash book, and cash paid out to suppliers, as credits and as deposits.
 * SyncResult rebuilds these lists from an ExportLineDataResult, keeping only lines dated within
 * the day that starts at Date, and then drops the cached totals. SalesTotal, CashInTotal,
 * CashOutTotal, Balance and BalancesByType are each computed on first read and kept in the private
 * cache until the next sync. Balance and BalancesByType carry over from PreviousBusinessDataDay,
 * so a chain of days is read back to its first day, which starts from the opening values in
 * BusinessData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimera.Objects;

namespace Brimera.Objects
{
    //-------------------------------------------
    [System.Runtime.Serialization.DataContract]
    public class BusinessDataDay : BaseObject
    {
        /// <summary>
        /// Lazily filled results, where a null entry means not yet computed. The two dictionaries
        /// are kept apart because BalancesByType gives different results depending on
        /// BusinessData.DisplayCashInCashControl.
        /// </summary>
        private class Cache
        {
            public decimal? SalesTotal;
            public decimal? CashOutTotal;
            public decimal? CashInTotal;
            public decimal? Balance;
            public SortedDictionary<string, decimal> BalancesByTypeWithCashInCashControl;
            public SortedDictionary<string, decimal> BalancesByTypeWithCashInSalesOrder;
        }
        private Cache __Cache;
        /// <summary>
        /// Creates the cache on first access. SyncResult replaces the backing field with a fresh
        /// instance, which drops every computed value at once.
        /// </summary>
        private Cache _Cache { get { if (__Cache == null) __Cache = new Cache(); return __Cache; } }

        //-------------------------------------------
        public BusinessDataDay()
        {
            // Date starts at the current time, time of day included. The sync methods take lines
            // from Date up to the same time the next day, so the window matches a calendar day
            // only once Date is set to midnight.
            Date = DateTime.Now;
            SalesByCat = new List<SalesDetailLine>();
            CashInFromSales = new List<CashInSalesOrderLine>();
            CashInFromCtrl = new List<CashInCashControlLine>();
            CashInFromCashBook = new List<CashDrawerInLine>();
            CashOutShops = new List<CashDrawerOutLine>();
            CashOutCredits = new List<CashDrawerOutLine>();
            CashOutDeposits = new List<CashDrawerOutLine>();
        }

        //-------------------------------------------
        public BusinessData BusinessData { get; set; }

        private BusinessDataDay _PreviousBusinessDataDay;
        public BusinessDataDay PreviousBusinessDataDay
        {
            get { return _PreviousBusinessDataDay; }
            set
            {
                // Assigning the day as its own previous day is ignored, so Balance and
                // BalancesByType cannot recurse straight back into the same instance.
                if (value == this)
                { }
                else
                {
                    _PreviousBusinessDataDay = value;
                }
            }
        }

        //-------------------------------------------
        [System.Runtime.Serialization.DataMember]
        public DateTime Date { get; set; }

        [System.Runtime.Serialization.DataMember]
        public List<SalesDetailLine> SalesByCat { get; set; }

        [System.Runtime.Serialization.DataMember]
        public List<CashInSalesOrderLine> CashInFromSales { get; set; }

        [System.Runtime.Serialization.DataMember]
        public List<CashInCashControlLine> CashInFromCtrl { get; set; }

        [System.Runtime.Serialization.DataMember]
        public List<CashDrawerInLine> CashInFromCashBook { get; set; }

        [System.Runtime.Serialization.DataMember]
        public List<CashDrawerOutLine> CashOutShops { get; set; }

        [System.Runtime.Serialization.DataMember]
        public List<CashDrawerOutLine> CashOutCredits { get; set; }

        [System.Runtime.Serialization.DataMember]
        public List<CashDrawerOutLine> CashOutDeposits { get; set; }

        //-------------------------------------------
        public decimal SalesTotal
        {
            get
            {
                // Sums TotalDue over the aggregated sales lines, and an empty list gives 0. For
                // example, lines of 12.00 and 6.50 give 18.50.
                if (_Cache.SalesTotal == null)
                {
                    _Cache.SalesTotal = SalesByCat
                                        .Select(it => it.TotalDue)
                                        .DefaultIfEmpty()
                                        .Sum();
                }
                return _Cache.SalesTotal.Value;
            }
        }

        //-------------------------------------------
        public decimal CashInTotal
        {
            get
            {
                // Cash brought in through the cash book, plus SalesTotal. With 20.00 from the cash
                // book and sales of 18.50, the result is 38.50.
                if (_Cache.CashInTotal == null)
                {
                    _Cache.CashInTotal = CashInFromCashBook
                                        .Select(it => it.Value)
                                        .DefaultIfEmpty()
                                        .Sum()
                                        +
                                        SalesTotal;
                }
                return _Cache.CashInTotal.Value;
            }
        }

        //-------------------------------------------
        public decimal CashOutTotal
        {
            get
            {
                // Adds up supplier purchases, credits and deposits, with each empty list counting
                // as 0.
                if (_Cache.CashOutTotal == null)
                {
                    _Cache.CashOutTotal =
                                        CashOutShops
                                        .Select(it => it.Value)
                                        .DefaultIfEmpty()
                                        .Sum()
                                        +
                                        CashOutCredits
                                        .Select(it => it.Value)
                                        .DefaultIfEmpty()
                                        .Sum()
                                        +
                                        CashOutDeposits
                                        .Select(it => it.Value)
                                        .DefaultIfEmpty()
                                        .Sum()
                                        ;
                }
                return _Cache.CashOutTotal.Value;
            }
        }

        //-------------------------------------------
        public decimal Balance
        {
            get
            {
                if (_Cache.Balance == null)
                {
                    // Running balance: the previous day's Balance, or BusinessData.InitBalance for
                    // the first day of the chain, plus today's ins minus today's outs. With
                    // InitBalance 100, a first day with 38.50 in and 10 out gives 128.50, and a
                    // next day with 50 in and 0 out gives 178.50. Reading it walks back through
                    // previous days that have no cached value yet, and each of those then keeps
                    // its own value. BusinessData must be set on the first day of the chain.
                    if (PreviousBusinessDataDay != null)
                        _Cache.Balance = PreviousBusinessDataDay.Balance + CashInTotal - CashOutTotal;
                    else
                        _Cache.Balance = this.BusinessData.InitBalance + CashInTotal - CashOutTotal;
                }
                return _Cache.Balance.Value;
            }
        }

        //-------------------------------------------
        private static int ComputeCount;
        /// <summary>
        /// Running balances per payment type, keyed by type name in sorted order. Today's movements
        /// come from ComputeBalancesByType, and the previous day's per-type balances are added on
        /// top. For previous {A: 50} and today {A: 20, B: -5}, the result is {A: 70, B: -5}. The
        /// returned dictionary is the cached instance itself, so changing it changes what later
        /// reads return.
        /// </summary>
        public SortedDictionary<string, decimal> BalancesByType
        {
            get
            {
                // Each setting of DisplayCashInCashControl has its own cache slot, so switching
                // the flag back and forth reuses earlier results instead of recomputing them.
                if (this.BusinessData.DisplayCashInCashControl)
                {
                    if (_Cache.BalancesByTypeWithCashInCashControl == null)
                    {
                        var computedResult = ComputeBalancesByType();
                        if (PreviousBusinessDataDay != null)
                        {
                            var previous = PreviousBusinessDataDay.BalancesByType;
                            foreach (var xx in previous)
                            {
                                if (computedResult.ContainsKey(xx.Key)) { computedResult[xx.Key] = computedResult[xx.Key] + xx.Value; }
                                else computedResult.Add(xx.Key, xx.Value);
                            }
                        }
                        else
                        {
                            // Only in this mode does the first day of the chain start from
                            // BusinessData.InitValues. Each Name and Value is added to the
                            // matching type, or the type is created.
                            if (this.BusinessData.InitValues != null)
                            {
                                foreach (var x in this.BusinessData.InitValues)
                                {
                                    if (computedResult.ContainsKey(x.Name)) { computedResult[x.Name] = computedResult[x.Name] + x.Value; }
                                    else computedResult.Add(x.Name, x.Value);
                                }
                            }
                        }
                        _Cache.BalancesByTypeWithCashInCashControl = computedResult;
                    }
                    return _Cache.BalancesByTypeWithCashInCashControl;
                }
                else
                {
                    if (_Cache.BalancesByTypeWithCashInSalesOrder == null)
                    {
                        var computedResult = ComputeBalancesByType();
                        // In the sales-order mode, the first day starts from today's movements
                        // alone, with no opening values per type.
                        if (PreviousBusinessDataDay != null)
                        {
                            var previous = PreviousBusinessDataDay.BalancesByType;
                            foreach (var xx in previous)
                            {
                                if (computedResult.ContainsKey(xx.Key)) { computedResult[xx.Key] = computedResult[xx.Key] + xx.Value; }
                                else computedResult.Add(xx.Key, xx.Value);
                            }
                        }
                        _Cache.BalancesByTypeWithCashInSalesOrder = computedResult;
                    }
                    return _Cache.BalancesByTypeWithCashInSalesOrder;
                }
            }

        }

        //-------------------------------------------
        private SortedDictionary<string, decimal> ComputeBalancesByType()
        {
            // ComputeCount is a static counter shared by every instance, raised once per
            // computation.
            ComputeCount++;

            SortedDictionary<string, decimal> result = null;

            result = new SortedDictionary<string, decimal>();
            // Cash received is taken either from the cash control counts or from the sales order
            // payments, depending on the flag, never from both.
            if (this.BusinessData.DisplayCashInCashControl)
            {
                foreach (var item in CashInFromCtrl)
                {
                    if (!result.ContainsKey(item.PaymentType)) result.Add(item.PaymentType, 0m);
                    result[item.PaymentType] = result[item.PaymentType] + item.Value;
                }
            }
            else
            {
                foreach (var item in CashInFromSales)
                {
                    if (!result.ContainsKey(item.PaymentType)) result.Add(item.PaymentType, 0m);
                    result[item.PaymentType] = result[item.PaymentType] + item.Value;
                }
            }
            // Each key is created at 0 the first time it appears. The three outflow lists subtract
            // their Value under the line's Type, and cash-book inflows add theirs. For example, a
            // cash control count of 100 under type A and a deposit of 100 under A leave A at 0.
            foreach (var line in CashOutShops)
            {
                if (!result.ContainsKey(line.Type)) result.Add(line.Type, 0m);
                result[line.Type] = result[line.Type] - line.Value;
            }
            foreach (var line in CashOutCredits)
            {
                if (!result.ContainsKey(line.Type)) result.Add(line.Type, 0m);
                result[line.Type] = result[line.Type] - line.Value;
            }
            foreach (var line in CashOutDeposits)
            {
                if (!result.ContainsKey(line.Type)) result.Add(line.Type, 0m);
                result[line.Type] = result[line.Type] - line.Value;
            }
            foreach (var line in CashInFromCashBook)
            {
                if (!result.ContainsKey(line.Type)) result.Add(line.Type, 0m);
                result[line.Type] = result[line.Type] + line.Value;
            }
            

            return result;
        }

        //-------------------------------------------
        bool _SalesDetailsVisible;
        public bool SalesDetailsVisible
        {
            get { return _SalesDetailsVisible; }
            set
            {
                // Raises the change notification only when the value really changes, so setting
                // the same value twice notifies once.
                if (_SalesDetailsVisible != value)
                {
                    _SalesDetailsVisible = value;
                    NotifyPropertyChanged(nameof(SalesDetailsVisible));
                }
            }
        }


        //-------------------------------------------
        public bool SyncResult(ExportLineDataResult dataResult)
        {
            // Dropping the cache first makes every total recompute from the refreshed lists. The
            // previous day's own cache is not touched here.
            __Cache = new Cache();
            bool a = SyncSalesByCat(dataResult);
            bool b = SyncCashInFromSales(dataResult);
            bool c = SyncCashInFromCtrl(dataResult);
            bool d = SyncCashOutShops(dataResult);
            bool e = SyncCashOutDeposits(dataResult);
            bool f = SyncCashInFromCashBook(dataResult);
            // Reading BalancesByType after all lists are refreshed fills the per-type cache for
            // the current display flag, walking back through previous days as needed.
            var z = BalancesByType;
            // True when the sales, sales payments, cash control, shop and credit, or deposit syncs
            // report a change.
            return a | b | c | d | e;
        }

        //-------------------------------------------
        private bool SyncCashInFromCashBook(ExportLineDataResult dataResult)
        {
            bool hasChanges = false;
            CashInFromCashBook.Clear();
            if (dataResult != null)
            {
                if (dataResult.CashBookInLines != null)
                {
                    // Keeps lines whose CreateDate falls in the 24-hour window starting at Date.
                    // The upper bound is exclusive, so a line stamped exactly at the start of the
                    // next day belongs to the next day.
                    DateTime beginDayDate = Date;
                    DateTime endDayDate = Date.AddDays(1);
                    CashDrawerInLine[] lines = dataResult.CashBookInLines
                                                  .Where(it => it.CreateDate >= beginDayDate && it.CreateDate < endDayDate)
                                                  .ToArray();
                    if (lines != null && lines.Length > 0)
                    {
                        foreach (var l in lines)
                        {
                            // Only APPORT lines count. Lines with IsCanceled equal to "O" still
                            // report a change but are not added.
                            if (l.Category == "APPORT")
                            {
                                if (l.IsCanceled != "O") CashInFromCashBook.Add(l);
                                hasChanges = true;
                            }
                        }
                    }
                }
            }
            return hasChanges;
        }

        //-------------------------------------------
        private bool SyncCashOutDeposits(ExportLineDataResult dataResult)
        {
            bool hasChanges = false;
            CashOutDeposits.Clear();

            //-------
            if (dataResult != null)
            {
                if (dataResult.CashBookOutLines != null)
                {
                    DateTime beginDayDate = Date;
                    DateTime endDayDate = Date.AddDays(1);
                    CashDrawerOutLine[] cashouts = dataResult.CashBookOutLines
                                                  .Where(it => it.CreateDate >= beginDayDate && it.CreateDate < endDayDate)
                                                  .ToArray();
                    if (cashouts != null && cashouts.Length > 0)
                    {
                        foreach (var l in cashouts)
                        {
                            // Only REMISE lines from the cash book are deposits. Lines whose
                            // comment contains "RAPPORT : " and canceled lines are left out of the
                            // list but still report a change.
                            if (l.Category == "REMISE")
                            {

                                if (l.Comment != null && l.Comment.Contains("RAPPORT : ")) { }
                                else
                                {
                                    if (l.IsCanceled != "O") CashOutDeposits.Add(l);
                                }
                                hasChanges = true;
                            }
                        }
                    }
                }
            }

            //-------
            if (dataResult != null)
            {
                // This second source turns cash control lines archived within the day into deposit
                // lines, when PaymentType.AutoDebitInCashBook accepts their payment type and the
                // value is non-zero. Each new line copies the drawer, machine, user, type and
                // value, takes ArchivedDate as its CreateDate, and is tagged REMISE with the
                // comment AUTO.
                if (dataResult.CashInCashControlLines != null)
                {
                    DateTime beginDayDate = Date;
                    DateTime endDayDate = Date.AddDays(1);
                    CashInCashControlLine[] cashins = dataResult.CashInCashControlLines
                                                  .Where(it => it.ArchivedDate >= beginDayDate && it.ArchivedDate < endDayDate)
                                                  .ToArray();
                    if (cashins != null && cashins.Length > 0)
                    {
                        foreach (var l in cashins)
                        {
                            if (PaymentType.AutoDebitInCashBook(l.PaymentType) && l.Value != 0m)
                            {
                                var line = new CashDrawerOutLine();
                                line.CashDrawerCode = l.CashDrawerCode;
                                line.Category = "REMISE";
                                line.Comment = "AUTO";
                                line.CreateDate = l.ArchivedDate;
                                line.CreatePosMachineName = l.CreatePosMachineName;
                                line.CreateUserLogin = l.CreateUserLogin;
                                line.Type = l.PaymentType;
                                line.Value = l.Value;
                                CashOutDeposits.Add(line);
                                hasChanges = true;
                            }
                        }
                    }
                }
            }
            return hasChanges;
        }

        //-------------------------------------------
        private bool SyncCashOutShops(ExportLineDataResult dataResult)
        {
            bool hasChanges = false;
            // Both lists are cleared here, since shop purchases and credits come from the same
            // source lines.
            CashOutShops.Clear();
            CashOutCredits.Clear();
            if (dataResult != null)
            {
                if (dataResult.CashDrawerOutLines != null)
                {
                    DateTime beginDayDate = Date;
                    DateTime endDayDate = Date.AddDays(1);
                    CashDrawerOutLine[] lines = dataResult.CashDrawerOutLines
                                                  .Where(it => it.CreateDate >= beginDayDate && it.CreateDate < endDayDate)
                                                  .ToArray();
                    if (lines != null && lines.Length > 0)
                    {
                        foreach (var l in lines)
                        {
                            // Routes by category: ACHAT FOURNISSEUR goes to CashOutShops, and
                            // AVANCE SALAIRE and REMBOURSEMENT go to CashOutCredits. Any other
                            // category is skipped without reporting a change.
                            if (l.Category == "ACHAT FOURNISSEUR")
                            {
                                if (l.IsCanceled != "O") CashOutShops.Add(l);
                                hasChanges = true;
                            }
                            else if (l.Category == "AVANCE SALAIRE")
                            {
                                if (l.IsCanceled != "O") CashOutCredits.Add(l);
                                hasChanges = true;
                            }
                            else if (l.Category == "REMBOURSEMENT")
                            {
                                if (l.IsCanceled != "O") CashOutCredits.Add(l);
                                hasChanges = true;
                            }
                        }
                    }
                }
            }
            return hasChanges;
        }
        //-------------------------------------------
        private bool SyncSalesByCat(ExportLineDataResult dataResult)
        {
            bool hasChanges = false;
            SalesByCat.Clear();
            if (dataResult != null)
            {
                if (dataResult.SalesDetailLines != null)
                {
                    DateTime beginDayDate = Date;
                    DateTime endDayDate = Date.AddDays(1);
                    // Sales lines are matched on ArchivedDate, not CreateDate.
                    SalesDetailLine[] lines = dataResult.SalesDetailLines
                                                  .Where(it => it.ArchivedDate >= beginDayDate && it.ArchivedDate < endDayDate)
                                                  .ToArray();
                    if (lines != null && lines.Length > 0)
                    {
                        // Collapses the day's lines into one line per category and tax rate,
                        // summing TotalDue, the tax-excluded total and the tax amount, then orders
                        // the result by category name. Two lines in category X at the same rate,
                        // with TotalDue 12 and 6, become one line of 18. The same category at two
                        // rates stays as two lines.
                        SalesDetailLine[] aggreg = lines
                                                   .GroupBy(it => new { it.ProductCategoryName, it.TaxRate })
                                                   .Select(g => new SalesDetailLine()
                                                   {
                                                       ProductCategoryName = g.Key.ProductCategoryName,
                                                       TaxRate = g.Key.TaxRate,
                                                       TotalDue = g
                                                                .Select(it => it.TotalDue)
                                                                .DefaultIfEmpty()
                                                                .Sum(),
                                                       TotalDueTaxExcluding = g
                                                                .Select(it => it.TotalDueTaxExcluding)
                                                                .DefaultIfEmpty()
                                                                .Sum(),
                                                       TotalTaxAmount = g
                                                                .Select(it => it.TotalTaxAmount)
                                                                .DefaultIfEmpty()
                                                                .Sum()
                                                   })
                                                   .OrderBy(it => it.ProductCategoryName)
                                                   .ToArray();
                        SalesByCat.AddRange(aggreg);
                        // Grouping a non-empty array always yields at least one group, so this is
                        // true whenever a line fell within the day.
                        hasChanges = aggreg.Length > 0;
                    }
                }
            }
            return hasChanges;
        }

        //-------------------------------------------
        private bool SyncCashInFromSales(ExportLineDataResult dataResult)
        {
            bool hasChanges = false;
            if (dataResult != null)
            {
                if (dataResult.CashInSalesOrderLines != null)
                {
                    DateTime beginDayDate = Date;
                    DateTime endDayDate = Date.AddDays(1);
                    CashInSalesOrderLine[] lines = dataResult.CashInSalesOrderLines
                                                  .Where(it => it.ArchivedDate >= beginDayDate && it.ArchivedDate < endDayDate)
                                                  .ToArray();
                    if (lines != null && lines.Length > 0)
                    {
                        // The list is cleared only after at least one line is found in the window.
                        // When the day has no lines, earlier contents stay and no change is
                        // reported.
                        CashInFromSales.Clear();
                        // Builds one line per distinct payment type, in sorted order, whose Value
                        // is the sum of that type's values. Values 10 and 5 under A and 3 under B
                        // give A 15 and B 3.
                        var paymentTypeNames = lines.Select(it => it.PaymentType)
                                                .DefaultIfEmpty()
                                                .Distinct()
                                                .OrderBy(it => it)
                                                .ToArray();
                        foreach (var paymentTypeName in paymentTypeNames)
                        {
                            var line = new CashInSalesOrderLine();
                            CashInFromSales.Add(line);
                            line.PaymentType = paymentTypeName;
                            line.Value = lines.Where(it => it.PaymentType == paymentTypeName).Select(it => it.Value).DefaultIfEmpty().Sum();
                            hasChanges = true;
                        }
                    }
                }
            }
            return hasChanges;
        }

        //-------------------------------------------
        private bool SyncCashInFromCtrl(ExportLineDataResult dataResult)
        {
            bool hasChanges = false;
            if (dataResult != null)
            {
                if (dataResult.CashInCashControlLines != null)
                {
                    DateTime beginDayDate = Date;
                    DateTime endDayDate = Date.AddDays(1);
                    CashInCashControlLine[] lines = dataResult.CashInCashControlLines
                                                  .Where(it => it.ArchivedDate >= beginDayDate && it.ArchivedDate < endDayDate)
                                                  .ToArray();
                    if (lines != null && lines.Length > 0)
                    {
                        // As with the sales payments, the list is cleared only when the day has
                        // lines, and values are summed per payment type in sorted order.
                        CashInFromCtrl.Clear();
                        var paymentTypeNames = lines.Select(it => it.PaymentType)
                                                .DefaultIfEmpty()
                                                .Distinct()
                                                .OrderBy(it => it)
                                                .ToArray();
                        foreach (var paymentTypeName in paymentTypeNames)
                        {
                            var line = new CashInCashControlLine();
                            CashInFromCtrl.Add(line);
                            line.PaymentType = paymentTypeName;
                            line.Value = lines.Where(it => it.PaymentType == paymentTypeName).Select(it => it.Value).DefaultIfEmpty().Sum();
                            hasChanges = true;
                        }
                    }
                }
            }
            return hasChanges;
        }
    }
}
