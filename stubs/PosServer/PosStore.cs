// Stands in for the POS server: the in-memory state behind the /MobApi routes (configuration read
// from the data file, registered terminals, orders with their edit lock, payments, carts, messages
// and the prints asked for). Every public method runs under Sync (see PosServerApp.Answer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Brimera.ApplicationObjects;
using Brimera.Dtos;
using Brimera.Objects;
using Newtonsoft.Json;

namespace PosServer
{
    /// <summary>
    /// The data file: the server's name, the configuration the terminals download, the stock of the
    /// stock-bound products and the carts waiting (orders taken on line).
    /// </summary>
    public class PosData
    {
        public string ServerMachineName { get; set; }
        public ConfigObject Config { get; set; }
        public Dictionary<Guid, StockData> Stocks { get; set; }
        public SalesOrderMobileObject[] Carts { get; set; }

        public static PosData Load(string file)
        {
            return JsonConvert.DeserializeObject<PosData>(File.ReadAllText(file));
        }
    }

    public class StockData
    {
        public decimal QtyInStock { get; set; }
        public int? OutOfStockAction { get; set; }
    }

    /// <summary>
    /// One print the server did: Kind is ServerPrint, Preparation, Note, Receipt, CBTransaction,
    /// Proof or Report; Text is what the printer got.
    /// </summary>
    public class PrintJob
    {
        public DateTime Date { get; set; }
        public string Kind { get; set; }
        public Guid? SalesOrderId { get; set; }
        public string PosMachineName { get; set; }
        public string UserLogin { get; set; }
        public string SharedPrinterId { get; set; }
        public string ProfilId { get; set; }
        public string Text { get; set; }
    }

    public class PosStore
    {
        public readonly object Sync = new object();

        const string CartDocumentType = "Panier";

        readonly PosData _data;
        readonly List<PosMachine> _machines;
        readonly Dictionary<Guid, OrderRecord> _orders = new Dictionary<Guid, OrderRecord>();
        readonly List<Message> _messages = new List<Message>();
        readonly HashSet<(Guid, string)> _deliveredMessages = new HashSet<(Guid, string)>();
        int _lastOrderNumber;
        int _lastReceiptNumber;

        class OrderRecord
        {
            public SalesOrder SalesOrder;
            public List<SalesOrderDetail> Details = new List<SalesOrderDetail>();
            public List<SalesOrderPayment> Payments = new List<SalesOrderPayment>();
            public List<EventLog> EventLogs = new List<EventLog>();
            public List<PosMachineEvent> PosMachineEvents = new List<PosMachineEvent>();
            public bool IsCart => SalesOrder.DocumentType == CartDocumentType;
            public bool IsClosed => SalesOrder.Status == ESalesStatus.Closed || SalesOrder.ClosedDate != null;
            public bool IsCancelled => SalesOrder.IsCancelled || SalesOrder.CanceledDate != null || SalesOrder.Status == ESalesStatus.Canceled;
            public string Holder => SalesOrder.EditPosMachineName;
        }

        public PosStore(PosData data)
        {
            _data = data;
            if (_data.Config == null) throw new InvalidDataException("The data file has no Config.");
            _machines = (_data.Config.PosMachines ?? new PosMachine[0]).ToList();
            if (_data.Stocks == null) _data.Stocks = new Dictionary<Guid, StockData>();
            foreach (var cart in _data.Carts ?? new SalesOrderMobileObject[0])
            {
                var so = cart.SalesOrder;
                so.DocumentType = CartDocumentType;
                // A cart of the data file is taken as arrived when the server starts.
                if (so.CreateDate == default(DateTime)) so.CreateDate = DateTime.Now;
                so.xModifiedDate = so.ModifiedDate = so.CreateDate;
                var rec = new OrderRecord { SalesOrder = so };
                if (cart.SalesOrderDetails != null) rec.Details.AddRange(cart.SalesOrderDetails);
                if (cart.SalesOrderPayments != null) rec.Payments.AddRange(cart.SalesOrderPayments);
                RefreshPayments(rec);
                _orders[so.SalesOrderId] = rec;
            }
        }

        public string ServerMachineName => _data.ServerMachineName ?? Environment.MachineName;

        #region Terminals and configuration

        /// <summary>
        /// A terminal already known keeps its index and name; a new one gets the next PosMachineIndex
        /// and, if it has none, a name made of it. No licence key is made here.
        /// </summary>
        public PosMachine RegisterPosMachine(PosMachine posMachine)
        {
            if (posMachine == null || posMachine.PosMachineId == Guid.Empty) throw new PosServerException(400, "PosMachineId manquant");
            var known = _machines.FirstOrDefault(it => it.PosMachineId == posMachine.PosMachineId);
            if (known != null)
            {
                posMachine.PosMachineIndex = known.PosMachineIndex;
                posMachine.Name = known.Name;
                posMachine.LicenceKey = known.LicenceKey;
                posMachine.LicenceKeyExtension = known.LicenceKeyExtension;
                _machines[_machines.IndexOf(known)] = posMachine;
            }
            else
            {
                posMachine.PosMachineIndex = _machines.Select(it => it.PosMachineIndex).DefaultIfEmpty(0).Max() + 1;
                if (string.IsNullOrEmpty(posMachine.Name)) posMachine.Name = "PAD" + posMachine.PosMachineIndex;
                _machines.Add(posMachine);
            }
            posMachine.xModifiedDate = DateTime.Now;
            PosServerApp.Log($"terminal {posMachine.Name} ({posMachine.PosMachineId}) registered, index {posMachine.PosMachineIndex}");
            return posMachine;
        }

        /// <summary>The site's pos id (the config's PosId), the one the web api path serves.</summary>
        public string PosId => _data.Config.PosId;

        /// <summary>
        /// The configuration of the data file with the terminals registered so far and the server's
        /// date; xModifiedDate is the download time (the terminal's expiry check counts from it).
        /// </summary>
        public ConfigObject GetConfigObject()
        {
            var config = _data.Config;
            config.PosMachines = _machines.ToArray();
            config.ServerDate = DateTime.Now;
            config.xModifiedDate = DateTime.Now;
            return config;
        }

        #endregion

        #region Orders

        public SalesOrderMobileObject NewSalesOrder(SalesOrder salesOrder)
        {
            if (salesOrder == null) throw new PosServerException(400, "Vente manquante");
            if (_orders.ContainsKey(salesOrder.SalesOrderId)) throw new PosServerException(409, "La vente existe déjà");
            var rec = NewRecord(salesOrder);
            // The terminal that creates the order holds it (EditPosMachineName as sent).
            salesOrder.IsOffline = false;
            salesOrder.BeginEditDate = DateTime.Now;
            RefreshPayments(rec);
            return ToMobileObject(rec);
        }

        /// <summary>
        /// The answer's EditPosMachineName tells the terminal what happened: its own name, it holds
        /// the order; another name, that terminal holds it; empty, refused (unknown, closed or
        /// cancelled order).
        /// </summary>
        public SalesOrderMobileObject BeginEditSalesOrder(SalesOrder salesOrder)
        {
            string machine = salesOrder.EditPosMachineName;
            if (!_orders.TryGetValue(salesOrder.SalesOrderId, out var rec) || rec.IsCart || rec.IsClosed || rec.IsCancelled || string.IsNullOrEmpty(machine))
            {
                var refused = rec != null ? Clone(rec.SalesOrder) : salesOrder;
                refused.EditPosMachineName = null;
                return new SalesOrderMobileObject { SalesOrder = refused };
            }
            if (!string.IsNullOrEmpty(rec.Holder) && rec.Holder != machine)
            {
                PosServerApp.Log($"{rec.SalesOrder.DisplayName}: {machine} refused, held by {rec.Holder}");
                return ToMobileObject(rec);
            }
            rec.SalesOrder.EditPosMachineName = machine;
            rec.SalesOrder.EditUserLogin = salesOrder.EditUserLogin;
            rec.SalesOrder.BeginEditDate = DateTime.Now;
            return ToMobileObject(rec);
        }

        public SalesOrderMobileObject EndEditSalesOrder(SalesOrder salesOrder)
        {
            var rec = Find(salesOrder.SalesOrderId);
            if (rec.Holder == salesOrder.EditPosMachineName) rec.SalesOrder.EditPosMachineName = null;
            return ToMobileObject(rec);
        }

        /// <summary>
        /// Drops the terminal's hold on the order; what it changed is not kept.
        /// </summary>
        public SalesOrderMobileObject AbortEdit(SalesOrderMobileObject mobileObject)
        {
            if (!_orders.TryGetValue(mobileObject.SalesOrder.SalesOrderId, out var rec)) return mobileObject;
            string machine = mobileObject.PosMachineName ?? mobileObject.SalesOrder.EditPosMachineName;
            if (rec.Holder == machine) rec.SalesOrder.EditPosMachineName = null;
            return ToMobileObject(rec);
        }

        /// <summary>
        /// Stores what the terminal sends (new order or changes), then does what it asks: send to
        /// preparation (or request a level), print the note, close once paid and print receipt, card
        /// slips and proof. The hold stays with the terminal only if EditSalesOrder is set. An order
        /// already closed on the server is not changed (Result SalesOrderIsClosed); one held by another
        /// terminal is refused (409).
        /// </summary>
        public SalesOrderMobileObject SyncSalesOrder(SalesOrderMobileObject mo)
        {
            var so = mo.SalesOrder ?? throw new PosServerException(400, "Vente manquante");
            string machine = mo.PosMachineName ?? so.EditPosMachineName;
            string user = mo.UserLogin ?? so.EditUserLogin;
            _orders.TryGetValue(so.SalesOrderId, out var rec);
            if (rec != null && (rec.IsClosed || rec.IsCancelled))
            {
                Fill(mo, rec);
                mo.Result = (int)EReturnCode.SalesOrderIsClosed;
                return mo;
            }
            if (rec != null && !string.IsNullOrEmpty(rec.Holder) && rec.Holder != machine)
                throw new PosServerException(409, $"{rec.SalesOrder.DisplayName} est en cours de modification sur {rec.Holder}");

            if (rec == null) rec = NewRecord(so);
            else
            {
                // Numbers the server gave stay.
                so.SalesOrderNumber = rec.SalesOrder.SalesOrderNumber ?? so.SalesOrderNumber;
                so.ReceiptNumber = rec.SalesOrder.ReceiptNumber ?? so.ReceiptNumber;
                rec.SalesOrder = so;
            }
            so.IsOffline = false;
            so.ModifiedDate = so.xModifiedDate = DateTime.Now;

            if (mo.SalesOrderDetails != null)
            {
                if (mo.IsMergeMode) MergeDetails(rec, mo.SalesOrderDetails, dropMissingUnsent: !mo.SendToPreparation);
                else rec.Details = mo.SalesOrderDetails.ToList();
            }
            if (mo.SalesOrderPayments != null && mo.SalesOrderPayments.Length > 0)
            {
                // Payments made on the terminal come without id nor order; they get them here.
                foreach (var p in mo.SalesOrderPayments)
                {
                    if (p.SalesOrderPaymentId == Guid.Empty) p.SalesOrderPaymentId = Guid.NewGuid();
                    p.SalesOrderId = so.SalesOrderId;
                    if (p.CreateDate == default(DateTime)) p.CreateDate = p.xModifiedDate = DateTime.Now;
                    p.CreatePosMachineName = p.CreatePosMachineName ?? machine;
                    p.CreateUserLogin = p.CreateUserLogin ?? user;
                    p.PaymentLabel = p.PaymentLabel ?? SalesOrderPayment.GetPaymentLabel(p.Type, SalesOrderPayment.OperationTypePayment);
                }
                rec.Payments = mo.SalesOrderPayments.ToList();
            }
            if (mo.EventLogs != null) rec.EventLogs.AddRange(mo.EventLogs);
            if (mo.PosMachineEvents != null) rec.PosMachineEvents.AddRange(mo.PosMachineEvents);
            RefreshPayments(rec);

            if (mo.SendToPreparation || mo.LevelToRequest != null) SendToPreparation(rec, mo.LevelToRequest, user, machine, mo.ProfilId, mo.SharedPrinterId);

            if (mo.PrintNote || mo.WithMobileNoteTextItems)
            {
                var note = Document(rec, "NOTE", false);
                so.SalesOrderNoteCount = (so.SalesOrderNoteCount ?? 0) + 1;
                so.SalesOrderPrintDate = DateTime.Now;
                if (mo.WithMobileNoteTextItems) mo.ResultNoteTextItems = note;
                else Print("Note", rec, machine, user, mo.SharedPrinterId, mo.ProfilId, note);
            }

            if (mo.CloseSalesOrder && so.TotalRemainDue <= 0)
            {
                Close(rec, user, machine);
                if (mo.PrintReceipt == true) PrintReceipt(rec, mo, machine, user);
                var cardPayments = rec.Payments.Where(it => PaymentType.IsTPEType(it.Type)).ToList();
                if (mo.PrintCBTransactions == true && cardPayments.Count > 0)
                {
                    var slips = cardPayments.Select(it => CardSlip(rec, it)).ToList();
                    if (mo.SeparateCBTransactions) mo.ResultCBTransactionsTextItems = slips;
                    else foreach (var slip in slips) Print("CBTransaction", rec, machine, user, mo.SharedPrinterId, mo.ProfilId, slip);
                }
                if (mo.PrintProofIfClosed || mo.WithMobileProofTextItems)
                {
                    var proof = Proof(rec, mo.ProofName);
                    if (mo.WithMobileProofTextItems) mo.ResultProofTextItems = proof;
                    else for (int i = 0; i < Math.Max(1, mo.ProofQty ?? 1); i++) Print("Proof", rec, machine, user, mo.SharedPrinterId, mo.ProfilId, proof);
                }
            }

            if (!rec.IsClosed) so.EditPosMachineName = mo.EditSalesOrder ? machine : null;
            Fill(mo, rec);
            mo.Result = 0;
            return mo;
        }

        /// <summary>
        /// Syncs the source order, then moves the chosen quantities of its lines (and the guests given)
        /// into a new order held by the same terminal.
        /// </summary>
        public SalesOrderMobileSplitObject SplitSalesOrder(SalesOrderMobileSplitObject split)
        {
            var source = SyncSalesOrder(split.SourceSalesOrderMobileObject);
            split.SourceSalesOrderMobileObject = source;
            split.Result = source.Result;
            if (source.Result != 0) return split;

            var rec = _orders[source.SalesOrder.SalesOrderId];
            string machine = source.PosMachineName ?? source.SalesOrder.EditPosMachineName;
            var header = Clone(rec.SalesOrder);
            header.SalesOrderId = Guid.NewGuid();
            header.SalesOrderNumber = null;
            header.ReceiptNumber = null;
            header.Name = rec.SalesOrder.Name + "/" + (_orders.Values.Count(it => it.SalesOrder.SalesOrderIdOrigin == rec.SalesOrder.SalesOrderId) + 1);
            header.SalesOrderIdOrigin = rec.SalesOrder.SalesOrderId;
            header.CreateDate = header.ModifiedDate = header.xModifiedDate = DateTime.Now;
            header.EditPosMachineName = machine;
            header.SalesOrderPayments = null;
            var target = NewRecord(header);

            foreach (var group in (split.SalesOrderDetailSplitItems ?? new List<SalesOrderDetailSplitItem>()).GroupBy(it => it.SalesOrderDetailId))
            {
                var detail = rec.Details.FirstOrDefault(it => it.SalesOrderDetailId == group.Key);
                if (detail == null) continue;
                double qty = group.Sum(it => it.Qty);
                if (qty >= detail.Qty)
                {
                    rec.Details.Remove(detail);
                    SetOrder(detail, header.SalesOrderId);
                    target.Details.Add(detail);
                }
                else
                {
                    var part = Clone(detail);
                    Scale(part, qty / detail.Qty);
                    NewIds(part, null, header.SalesOrderId);
                    target.Details.Add(part);
                    Scale(detail, (detail.Qty - qty) / detail.Qty);
                }
            }
            if (split.GuestSplitCount > 0)
            {
                header.GuestCount = split.GuestSplitCount;
                if (rec.SalesOrder.GuestCount != null) rec.SalesOrder.GuestCount = Math.Max(0, rec.SalesOrder.GuestCount.Value - split.GuestSplitCount);
            }
            ComputeTotals(rec);
            ComputeTotals(target);
            RefreshPayments(rec);
            RefreshPayments(target);
            Fill(source, rec);
            split.TargetSalesOrderMobileObject = ToMobileObject(target);
            PosServerApp.Log($"{rec.SalesOrder.DisplayName} split into {header.DisplayName}");
            return split;
        }

        /// <summary>
        /// Orders not closed nor cancelled (carts apart), with their payments and holder.
        /// </summary>
        public SalesOrder[] GetActiveSalesOrders()
        {
            return _orders.Values.Where(it => !it.IsCart && !it.IsClosed && !it.IsCancelled)
                .OrderBy(it => it.SalesOrder.CreateDate).Select(it => it.SalesOrder).ToArray();
        }

        public SalesOrder GetSalesOrder(Guid salesOrderId) => Find(salesOrderId).SalesOrder;

        public MergeImportSalesOrderObject GetSalesOrderObject(Guid salesOrderId)
        {
            var rec = Find(salesOrderId);
            return new MergeImportSalesOrderObject
            {
                SalesOrder = rec.SalesOrder,
                SalesOrderDetails = rec.Details.ToArray(),
                SalesOrderPayments = rec.Payments.ToArray()
            };
        }

        public SalesOrderPayment[] GetSalesOrderPayments(Guid salesOrderId) => Find(salesOrderId).Payments.ToArray();

        /// <summary>
        /// Adds the payment to the order and closes it once what was paid covers what is due.
        /// </summary>
        public SalesOrderPaymentResult AddPayment(SalesOrderPaymentTransaction transaction)
        {
            var rec = Find(transaction.SalesOrderId);
            if (rec.IsClosed || rec.IsCancelled) throw new PosServerException(409, $"{rec.SalesOrder.DisplayName} est fermée");
            var paymentType = (_data.Config.PaymentTypes ?? new PaymentType[0]).FirstOrDefault(it => it.Type == transaction.PaymentType);
            if (paymentType == null) throw new PosServerException(400, $"Type de règlement inconnu : {transaction.PaymentType}");
            var payment = new SalesOrderPayment
            {
                SalesOrderPaymentId = Guid.NewGuid(),
                SalesOrderId = transaction.SalesOrderId,
                Type = paymentType.Type,
                PaymentLabel = SalesOrderPayment.GetPaymentLabel(paymentType.Type, SalesOrderPayment.OperationTypePayment),
                Qty = 1,
                Value = transaction.Value,
                OperationCode = transaction.BarCode,
                CreatePosMachineName = rec.Holder ?? ServerMachineName,
                CreateUserLogin = rec.SalesOrder.EditUserLogin,
                CreateDate = DateTime.Now,
                xModifiedDate = DateTime.Now
            };
            rec.Payments.Add(payment);
            RefreshPayments(rec);
            if (rec.SalesOrder.TotalRemainDue <= 0) Close(rec, rec.SalesOrder.EditUserLogin, rec.Holder ?? ServerMachineName);
            return new SalesOrderPaymentResult { SalesOrder = rec.SalesOrder, SalesOrderPayment = payment };
        }

        public SalesOrder[] GetClosedSalesOrders(ClosedSalesOrderFilter filter)
        {
            return ClosedRecords(filter).Select(it => it.SalesOrder).ToArray();
        }

        public SalesOrderPayment[] GetClosedSalesOrderPayments(ClosedSalesOrderFilter filter)
        {
            return ClosedRecords(filter).SelectMany(it => it.Payments).ToArray();
        }

        /// <summary>
        /// The filter has no criterion yet: every closed order (carts apart), oldest first.
        /// </summary>
        IEnumerable<OrderRecord> ClosedRecords(ClosedSalesOrderFilter filter)
        {
            return _orders.Values.Where(it => !it.IsCart && it.IsClosed && !it.IsCancelled).OrderBy(it => it.SalesOrder.ClosedDate).ToList();
        }

        /// <summary>
        /// Products with their stock: the data file's quantity less what closed orders sold; pending is
        /// what open orders hold.
        /// </summary>
        public ProductLineResult GetProductLines(Guid? productId)
        {
            var products = (_data.Config.Products ?? new Product[0]).Where(it => productId == null || it.ProductId == productId);
            var lines = new List<ProductLine>();
            foreach (var p in products.OrderBy(it => it.Name))
            {
                var line = new ProductLine
                {
                    ProductId = p.ProductId,
                    Name = p.Name,
                    BarCode = p.BarCode,
                    StandardUnitSellPrice = p.StandardUnitSellPrice,
                    SetUnitSellPrice = p.SetUnitSellPrice,
                    ProductCategoryName = p.ProductCategoryName,
                    ProductSubCategoryName = p.ProductSubCategoryName,
                    IsStockBinding = p.IsStockBinding,
                    IsActive = p.IsActive,
                    ProductType = p.ProductType,
                    ProductStatus = p.ProductStatus
                };
                if (p.IsStockBinding && _data.Stocks.TryGetValue(p.ProductId, out var stock))
                {
                    line.QtyInStock = stock.QtyInStock - Quantity(p.ProductId, null, closed: true);
                    line.PendingOrdersQty = Quantity(p.ProductId, null, closed: false);
                    line.OutOfStockAction = stock.OutOfStockAction;
                }
                lines.Add(line);
            }
            return new ProductLineResult { ProductLines = lines.ToArray(), TotalCount = lines.Count };
        }

        public ProductConfigurationLineResult GetProductConfigurationLines(Guid? productId)
        {
            var lines = new List<ProductConfigurationLine>();
            foreach (var pc in (_data.Config.ProductConfigurations ?? new ProductConfiguration[0]).Where(it => productId == null || it.ProductId == productId))
            {
                var p = (_data.Config.Products ?? new Product[0]).FirstOrDefault(it => it.ProductId == pc.ProductId);
                if (p == null) continue;
                decimal sold = Quantity(p.ProductId, pc.ProductConfigurationId, closed: true);
                decimal pending = Quantity(p.ProductId, pc.ProductConfigurationId, closed: false);
                _data.Stocks.TryGetValue(p.ProductId, out var stock);
                lines.Add(new ProductConfigurationLine
                {
                    ProductId = p.ProductId,
                    Name = p.Name,
                    IsStockBinding = p.IsStockBinding,
                    StandardUnitSellPrice = p.StandardUnitSellPrice,
                    ProductConfigurationId = pc.ProductConfigurationId,
                    ProductConfigurationBarCode = pc.BarCode,
                    ProductConfigurationColorId = pc.ProductColorId,
                    ProductConfigurationColorName = pc.ProductColorName,
                    ProductConfigurationSizeId = pc.ProductSizeId,
                    ProductConfigurationSizeName = pc.ProductSizeName,
                    ProductConfigurationIsCustomStandardUnitSellPrice = pc.IsCustomStandardUnitSellPrice,
                    ProductConfigurationStandardUnitSellPrice = pc.IsCustomStandardUnitSellPrice ? pc.StandardUnitSellPrice : p.StandardUnitSellPrice,
                    ProductConfigurationCreationStatus = pc.ProductConfigurationCreationStatus,
                    QtyInStock = pc.QtyInStock - sold,
                    PendingOrdersQty = pending,
                    ProductConfigurationQtyInStock = pc.QtyInStock - sold,
                    ProductConfigurationPendingOrdersQty = pending,
                    OutOfStockAction = stock?.OutOfStockAction
                });
            }
            return new ProductConfigurationLineResult { ProductConfigurationLines = lines.ToArray(), TotalCount = lines.Count };
        }

        #endregion

        #region Prints and messages

        public PrintRequest ServerPrint(PrintRequest request)
        {
            Print("ServerPrint", null, null, null, request.SharedPrinterId, request.ProfilId, request.Commands);
            return request;
        }

        /// <summary>
        /// Prints the receipt of a closed order again on the server's printer, or sends its text items
        /// back to a terminal asking for them (WithMobileReceiptTextItems).
        /// </summary>
        public SalesOrderMobileActionObject SalesOrderAction(SalesOrderMobileActionObject action)
        {
            var rec = Find(action.SalesOrderId);
            if (action.PrintReceipt)
            {
                var receipt = Document(rec, "DUPLICATA TICKET " + rec.SalesOrder.ReceiptNumber, true);
                rec.SalesOrder.SalesOrderReceiptPrintCount = (rec.SalesOrder.SalesOrderReceiptPrintCount ?? 0) + 1;
                if (action.WithMobileReceiptTextItems) action.ResultReceiptTextItems = receipt;
                else Print("Receipt", rec, action.PosMachineName, action.UserLogin, action.SharedPrinterId, action.ProfilId, receipt);
            }
            return action;
        }

        /// <summary>
        /// Prints on the server the report of the closed orders the filter selects: count, total and
        /// total per payment type; its text items go back instead to a terminal asking for them.
        /// </summary>
        public ClosedReportMobileActionObject ClosedReportAction(ClosedReportMobileActionObject action)
        {
            if (!action.PrintReport) return action;
            var records = ClosedRecords(action.Filter).ToList();
            var items = new List<TextItem>();
            Line(items, _data.Config.BusinessEntities?.FirstOrDefault()?.Name, ETextAlignment.Center, EFontSize.Title);
            Line(items, "RAPPORT DES VENTES", ETextAlignment.Center, EFontSize.Title);
            Line(items, DateTime.Now.ToString("dd/MM/yyyy HH:mm"), ETextAlignment.Center);
            Line(items, $"VENTES : {records.Count}");
            Line(items, $"TOTAL : {records.Sum(it => it.SalesOrder.TotalDueWithTax):0.00}");
            foreach (var g in records.SelectMany(it => it.Payments).GroupBy(it => it.Type).OrderBy(g => g.Key))
                Line(items, $"{g.Key} : {g.Sum(it => it.TotalValue):0.00}");
            if (action.WithReportTextItems) action.ResultReportTextItems = items;
            else Print("Report", null, action.PosMachineName, action.UserLogin, action.SharedPrinterId, null, items);
            return action;
        }

        public Message PostMessage(Message message)
        {
            if (message.MessageId == Guid.Empty) message.MessageId = Guid.NewGuid();
            if (message.CreateDate == default(DateTime)) message.CreateDate = DateTime.Now;
            message.xModifiedDate = DateTime.Now;
            _messages.RemoveAll(it => it.MessageId == message.MessageId);
            _messages.Add(message);
            PosServerApp.Log($"message {message.Action} from {message.SourcePosMachine} to {message.TargetPosMachine ?? "*"}");
            return message;
        }

        /// <summary>
        /// Messages for that terminal (or for every terminal) not handed to it yet, each handed once.
        /// </summary>
        public Message[] GetNewMessages(string targetPosMachine)
        {
            return _messages.Where(it => (string.IsNullOrEmpty(it.TargetPosMachine) || it.TargetPosMachine == targetPosMachine)
                                               && it.SourcePosMachine != targetPosMachine
                                               && (it.LimitDate == null || it.LimitDate >= DateTime.Now)
                                               && _deliveredMessages.Add((it.MessageId, targetPosMachine))).ToArray();
        }

        #endregion

        #region Carts

        /// <summary>
        /// Carts by state: started (waiting), closed (taken into an order), cancelled.
        /// </summary>
        public SalesOrder[] GetPendingCarts(CartFilter filter)
        {
            return _orders.Values.Where(it => it.IsCart)
                .Where(it => it.IsCancelled ? filter.WithCanceled : it.IsClosed ? filter.WithClosed : (filter.WithStarted || filter.WithObsolete))
                .OrderBy(it => it.SalesOrder.CreateDate).Select(it => it.SalesOrder).ToArray();
        }

        public CartDocumentResult CancelCart(CartInfoTransaction info)
        {
            var rec = FindCart(info.SalesOrderId);
            if (rec.IsClosed) return CartResult(rec, 1);
            rec.SalesOrder.IsCancelled = true;
            rec.SalesOrder.CanceledDate = DateTime.Now;
            rec.SalesOrder.ModifiedDate = rec.SalesOrder.xModifiedDate = DateTime.Now;
            return CartResult(rec, 0);
        }

        public CartDocumentResult RestoreCart(CartInfoTransaction info)
        {
            var rec = FindCart(info.SalesOrderId);
            if (!rec.IsCancelled) return CartResult(rec, 1);
            rec.SalesOrder.IsCancelled = false;
            rec.SalesOrder.CanceledDate = null;
            rec.SalesOrder.ModifiedDate = rec.SalesOrder.xModifiedDate = DateTime.Now;
            return CartResult(rec, 0);
        }

        /// <summary>
        /// A view-only cart comes back as it is. Any other waiting cart becomes a new order held by the
        /// terminal asking, and the cart is closed. Null if the cart cannot be taken (cancelled or
        /// already taken).
        /// </summary>
        public SalesOrderMobileObject TransformCart(CartInfoTransaction info)
        {
            var rec = FindCart(info.SalesOrderId);
            if (rec.SalesOrder.CartBehavioursFlags == ECartBehaviourFlag.ViewOnly) return ToMobileObject(rec);
            if (rec.IsCancelled || rec.IsClosed) return null;

            var header = Clone(rec.SalesOrder);
            header.SalesOrderId = Guid.NewGuid();
            header.SalesOrderIdOrigin = rec.SalesOrder.SalesOrderId;
            header.DocumentType = null;
            header.SalesOrderType = "Vente";
            header.ExtraI1 = null;
            header.CreatePosMachineName = header.EditPosMachineName = info.MachineName;
            header.EditUserLogin = info.UserLogin;
            header.BeginEditDate = header.ModifiedDate = header.xModifiedDate = DateTime.Now;
            var order = NewRecord(header);
            foreach (var d in rec.Details)
            {
                var copy = Clone(d);
                NewIds(copy, null, header.SalesOrderId);
                order.Details.Add(copy);
            }
            RefreshPayments(order);

            rec.SalesOrder.Status = ESalesStatus.Closed;
            rec.SalesOrder.ClosedDate = DateTime.Now;
            rec.SalesOrder.ClosedUserLogin = info.UserLogin;
            rec.SalesOrder.ClosedPosMachineName = info.MachineName;
            PosServerApp.Log($"cart {rec.SalesOrder.DisplayName} taken by {info.MachineName} as {header.SalesOrderNumber}");
            return ToMobileObject(order);
        }

        OrderRecord FindCart(Guid salesOrderId)
        {
            var rec = Find(salesOrderId);
            if (!rec.IsCart) throw new PosServerException(404, "Panier inconnu");
            return rec;
        }

        /// <summary>
        /// Result 0: done; 1: the cart is not in a state that allows it.
        /// </summary>
        static CartDocumentResult CartResult(OrderRecord rec, int result)
        {
            return new CartDocumentResult { SalesOrderId = rec.SalesOrder.SalesOrderId, Result = result };
        }

        #endregion

        #region Helpers

        OrderRecord Find(Guid salesOrderId)
        {
            if (!_orders.TryGetValue(salesOrderId, out var rec)) throw new PosServerException(404, "Vente inconnue : " + salesOrderId);
            return rec;
        }

        OrderRecord NewRecord(SalesOrder salesOrder)
        {
            if (string.IsNullOrEmpty(salesOrder.SalesOrderNumber)) salesOrder.SalesOrderNumber = $"C1-1-{++_lastOrderNumber}";
            if (salesOrder.CreateDate == default(DateTime)) salesOrder.CreateDate = DateTime.Now;
            var rec = new OrderRecord { SalesOrder = salesOrder };
            _orders[salesOrder.SalesOrderId] = rec;
            return rec;
        }

        void Close(OrderRecord rec, string user, string machine)
        {
            var so = rec.SalesOrder;
            so.Status = ESalesStatus.Closed;
            so.CashInStatus = ECashInStatus.Paid;
            so.ClosedDate = so.PaymentReceivedDate = DateTime.Now;
            so.ClosedUserLogin = user;
            so.ClosedPosMachineName = machine;
            so.ReceiptNumber = $"T1-1-{++_lastReceiptNumber}";
            so.EditPosMachineName = null;
            so.ModifiedDate = so.xModifiedDate = DateTime.Now;
            PosServerApp.Log($"{so.DisplayName} closed, ticket {so.ReceiptNumber}, {so.TotalDueWithTax:0.00}");
        }

        static void RefreshPayments(OrderRecord rec)
        {
            rec.SalesOrder.SalesOrderPayments = rec.Payments.ToArray();
            rec.SalesOrder.TotalPaymentReceived = rec.Payments.Sum(it => it.TotalValue);
        }

        SalesOrderMobileObject ToMobileObject(OrderRecord rec)
        {
            var mo = new SalesOrderMobileObject();
            Fill(mo, rec);
            return mo;
        }

        static void Fill(SalesOrderMobileObject mo, OrderRecord rec)
        {
            mo.SalesOrder = rec.SalesOrder;
            mo.SalesOrderDetails = rec.Details.ToArray();
            mo.SalesOrderPayments = rec.Payments.ToArray();
            mo.EventLogs = rec.EventLogs.ToList();
            mo.PosMachineEvents = rec.PosMachineEvents.ToArray();
        }

        /// <summary>
        /// Lines sent replace the server's lines of the same id, new ones are added; with
        /// dropMissingUnsent, server lines not sent yet to preparation that the terminal no longer has
        /// are dropped (it deletes them).
        /// </summary>
        static void MergeDetails(OrderRecord rec, SalesOrderDetail[] details, bool dropMissingUnsent)
        {
            var ids = new HashSet<Guid>(details.Select(it => it.SalesOrderDetailId));
            if (dropMissingUnsent) rec.Details.RemoveAll(it => !ids.Contains(it.SalesOrderDetailId) && it.SendStatus <= 0);
            foreach (var d in details)
            {
                int i = rec.Details.FindIndex(it => it.SalesOrderDetailId == d.SalesOrderDetailId);
                if (i >= 0) rec.Details[i] = d; else rec.Details.Add(d);
            }
        }

        /// <summary>
        /// Lines not sent yet go to preparation (status Processing): at once (InPreparation) those of level 0
        /// or of a level up to the one requested, the others wait for their level (Requested). Requesting a level starts the
        /// waiting lines up to it. The kitchen ticket of what starts is printed.
        /// </summary>
        void SendToPreparation(OrderRecord rec, int? levelToRequest, string user, string machine, string profilId, string sharedPrinterId)
        {
            var so = rec.SalesOrder;
            var started = new List<SalesOrderDetail>();
            foreach (var d in All(rec.Details).Where(it => !it.IsCancelled))
            {
                bool now = d.Level == 0 || (levelToRequest != null && d.Level <= levelToRequest.Value);
                if (d.SendStatus <= 0)
                {
                    d.SendStatus = (int)(now ? ESendStatus.InPreparation : ESendStatus.Requested);
                    d.Status = ESalesStatus.Processing;
                    if (now && d.ParentSalesOrderDetailId == null) started.Add(d);
                }
                else if (d.SendStatus == (int)ESendStatus.Requested && now)
                {
                    d.SendStatus = (int)ESendStatus.InPreparation;
                    if (d.ParentSalesOrderDetailId == null) started.Add(d);
                }
            }
            var nowDate = DateTime.Now;
            if (so.SendToPreparationDate == null) so.SendToPreparationDate = nowDate;
            if (levelToRequest != null)
                so.RequestLevelDates = SalesOrder.ComputeRequestLevelDates(so.SendToPreparationDate, so.RequestLevelDates, levelToRequest.Value, nowDate);
            var waiting = All(rec.Details).Where(it => it.SendStatus == (int)ESendStatus.Requested && !it.IsCancelled).Select(it => it.Level).ToList();
            so.NextLevelToSend = waiting.Count > 0 ? waiting.Min() : (int?)null;
            so.SalesOrderDetailCountToSend = 0;
            if (started.Count == 0) return;
            var items = new List<TextItem>();
            Line(items, "PREPARATION", ETextAlignment.Center, EFontSize.Title);
            Line(items, so.DisplayName + (so.GuestCount != null ? $"  {so.GuestCount} COUV." : ""), ETextAlignment.Center, EFontSize.Title);
            Line(items, $"{nowDate:dd/MM HH:mm}  {user}  {machine}");
            foreach (var d in started) DetailLines(items, d, 0, false);
            Print("Preparation", rec, machine, user, sharedPrinterId, profilId, items);
        }

        static IEnumerable<SalesOrderDetail> All(IEnumerable<SalesOrderDetail> details)
        {
            if (details == null) yield break;
            foreach (var d in details)
            {
                yield return d;
                foreach (var c in All(d.SalesOrderDetails)) yield return c;
            }
        }

        /// <summary>
        /// Quantity of a product (and configuration) in the closed orders, or in the open ones.
        /// </summary>
        decimal Quantity(Guid productId, Guid? productConfigurationId, bool closed)
        {
            return (decimal)_orders.Values.Where(it => !it.IsCart && !it.IsCancelled && it.IsClosed == closed)
                .SelectMany(it => All(it.Details))
                .Where(it => !it.IsCancelled && it.ProductId == productId && (productConfigurationId == null || it.ProductConfigurationId == productConfigurationId))
                .Sum(it => it.Qty);
        }

        /// <summary>
        /// The order's totals from its lines, the terminal's way (RefreshPropertiesOffline): the lines
        /// of sets, compositions and packages count through their elements.
        /// </summary>
        static void ComputeTotals(OrderRecord rec)
        {
            decimal subTotal = 0, totalDue = 0, totalDueWoTax = 0, taxAmount = 0;
            double count = 0;
            void Walk(IEnumerable<SalesOrderDetail> details)
            {
                if (details == null) return;
                foreach (var e in details.Where(it => !it.IsCancelled))
                {
                    subTotal += e.SubTotal;
                    totalDue += e.TotalDue;
                    totalDueWoTax += e.TotalDueWoTax;
                    taxAmount += e.TaxAmount;
                    bool container = SalesOrderDetail.ItemsCountHasSetFlag(e.ItemsCount) || SalesOrderDetail.ItemsCountHasSpecialOfferSetFlag(e.ItemsCount)
                                     || SalesOrderDetail.ItemsCountHasSPSetFlag(e.ItemsCount) || SalesOrderDetail.ItemsCountHasPackageFlag(e.ItemsCount)
                                     || SalesOrderDetail.ItemsCountHasCompoFlag(e.ItemsCount);
                    if (container || SalesOrderDetail.ItemsCountHasContainsDetailsFlag(e.ItemsCount)) Walk(e.SalesOrderDetails);
                    else count += e.Qty;
                }
            }
            Walk(rec.Details);
            var so = rec.SalesOrder;
            so.SubTotal = subTotal;
            so.TotalDue = totalDue;
            so.TotalDueWoTax = totalDueWoTax;
            so.TaxAmount = taxAmount;
            so.SalesOrderDetailCount = count;
            so.ModifiedDate = so.xModifiedDate = DateTime.Now;
        }

        /// <summary>
        /// Scales a line and its elements by ratio (quantity and amounts).
        /// </summary>
        static void Scale(SalesOrderDetail d, double ratio)
        {
            var r = (decimal)ratio;
            d.Qty *= ratio;
            d.SubTotal *= r;
            d.TotalDue *= r;
            d.TotalDueWoTax *= r;
            d.TaxAmount *= r;
            if (d.SalesOrderDetails != null) foreach (var c in d.SalesOrderDetails) Scale(c, ratio);
        }

        static void NewIds(SalesOrderDetail d, Guid? parentId, Guid salesOrderId)
        {
            d.SalesOrderDetailId = Guid.NewGuid();
            if (parentId != null) d.ParentSalesOrderDetailId = parentId;
            d.SalesOrderId = salesOrderId;
            if (d.SalesOrderDetails != null) foreach (var c in d.SalesOrderDetails) NewIds(c, d.SalesOrderDetailId, salesOrderId);
        }

        static void SetOrder(SalesOrderDetail d, Guid salesOrderId)
        {
            d.SalesOrderId = salesOrderId;
            if (d.SalesOrderDetails != null) foreach (var c in d.SalesOrderDetails) SetOrder(c, salesOrderId);
        }

        static T Clone<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));

        #endregion

        #region Documents

        void PrintReceipt(OrderRecord rec, SalesOrderMobileObject mo, string machine, string user)
        {
            var receipt = Document(rec, "TICKET " + rec.SalesOrder.ReceiptNumber, true);
            rec.SalesOrder.SalesOrderReceiptPrintCount = (rec.SalesOrder.SalesOrderReceiptPrintCount ?? 0) + 1;
            if (mo.WithMobileReceiptTextItems) mo.ResultReceiptTextItems = receipt;
            else Print("Receipt", rec, machine, user, mo.SharedPrinterId, mo.ProfilId, receipt);
        }

        /// <summary>
        /// Note or receipt: header, the lines with their elements, the total and, for a receipt, the
        /// payments.
        /// </summary>
        List<TextItem> Document(OrderRecord rec, string title, bool withPayments)
        {
            var so = rec.SalesOrder;
            var items = new List<TextItem>();
            Line(items, _data.Config.BusinessEntities?.FirstOrDefault()?.Name, ETextAlignment.Center, EFontSize.Title);
            Line(items, title, ETextAlignment.Center);
            Line(items, $"{so.DisplayName}  {(so.ClosedDate ?? DateTime.Now):dd/MM/yyyy HH:mm}");
            if (so.GuestCount != null) Line(items, $"COUVERTS : {so.GuestCount}");
            foreach (var d in rec.Details.Where(it => !it.IsCancelled)) DetailLines(items, d, 0, true);
            Line(items, $"TOTAL : {so.TotalDueWithTax:0.00}", ETextAlignment.Right, EFontSize.Title);
            if (so.TaxAmount != 0) Line(items, $"DONT TVA : {so.TaxAmount:0.00}", ETextAlignment.Right);
            if (withPayments)
            {
                foreach (var p in rec.Payments) Line(items, $"{p.PaymentLabel ?? p.Type} : {p.TotalValue:0.00}", ETextAlignment.Right);
                if (so.TotalMonneyBack > 0) Line(items, $"RENDU : {so.TotalMonneyBack:0.00}", ETextAlignment.Right);
                Line(items, "MERCI DE VOTRE VISITE", ETextAlignment.Center);
            }
            return items;
        }

        List<TextItem> CardSlip(OrderRecord rec, SalesOrderPayment payment)
        {
            var items = new List<TextItem>();
            Line(items, _data.Config.BusinessEntities?.FirstOrDefault()?.Name, ETextAlignment.Center);
            Line(items, "CARTE BANCAIRE", ETextAlignment.Center, EFontSize.Title);
            Line(items, $"{rec.SalesOrder.DisplayName}  {payment.CreateDate:dd/MM/yyyy HH:mm}");
            Line(items, $"MONTANT : {payment.TotalValue:0.00}", ETextAlignment.Right, EFontSize.Title);
            if (!string.IsNullOrEmpty(payment.OperationCode)) Line(items, payment.OperationCode);
            return items;
        }

        List<TextItem> Proof(OrderRecord rec, string proofName)
        {
            var so = rec.SalesOrder;
            var items = new List<TextItem>();
            Line(items, _data.Config.BusinessEntities?.FirstOrDefault()?.Name, ETextAlignment.Center, EFontSize.Title);
            Line(items, "JUSTIFICATIF", ETextAlignment.Center, EFontSize.Title);
            Line(items, $"TICKET {so.ReceiptNumber}  {so.ClosedDate:dd/MM/yyyy HH:mm}");
            if (!string.IsNullOrEmpty(proofName)) Line(items, proofName);
            Line(items, $"MONTANT : {so.TotalDueWithTax:0.00}", ETextAlignment.Right, EFontSize.Title);
            return items;
        }

        static void DetailLines(List<TextItem> items, SalesOrderDetail d, int depth, bool withPrices)
        {
            string text = new string(' ', depth * 2) + $"{d.Qty:0.##} {d.Name}";
            if (withPrices && d.TotalDue != 0) text += $"  {d.TotalDue:0.00}";
            Line(items, text);
            if (d.SalesOrderDetails != null)
                foreach (var c in d.SalesOrderDetails.Where(it => !it.IsCancelled)) DetailLines(items, c, depth + 1, withPrices);
        }

        static void Line(List<TextItem> items, string text, ETextAlignment alignment = ETextAlignment.Left, EFontSize size = EFontSize.Normal)
        {
            items.Add(new TextItem { Text = text ?? string.Empty, TextAlignment = alignment, FontSize = size, CrLf = true });
        }

        void Print(string kind, OrderRecord rec, string machine, string user, string sharedPrinterId, string profilId, List<TextItem> items)
        {
            Print(kind, rec, machine, user, sharedPrinterId, profilId, string.Join("\n", items.Select(it => it.Text)));
        }

        void Print(string kind, OrderRecord rec, string machine, string user, string sharedPrinterId, string profilId, string text)
        {
            var job = new PrintJob
            {
                Date = DateTime.Now,
                Kind = kind,
                SalesOrderId = rec?.SalesOrder.SalesOrderId,
                PosMachineName = machine,
                UserLogin = user,
                SharedPrinterId = sharedPrinterId,
                ProfilId = profilId,
                Text = text
            };
            lock (PosServerApp.Prints) PosServerApp.Prints.Add(job);
            PosServerApp.Log($"print {kind}{(rec != null ? " " + rec.SalesOrder.DisplayName : "")} on {sharedPrinterId ?? "default printer"}:\n{text}");
        }

        #endregion
    }
}
