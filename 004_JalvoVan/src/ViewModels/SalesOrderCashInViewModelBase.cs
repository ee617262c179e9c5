/*
 * Takes payments against a target amount and closes the payment dialog once that amount is
 * covered. InitializeAsync copies the dialog config into Data and starts an empty payment list.
 * The keypad builds Value, and a payment-type tile hands it to AddPaymentAsync. That call either
 * records the payment directly or goes through the terminal (Nepting or Yavin), whose callback
 * records it on the main thread. Each recorded payment runs RefreshTotals, then TryOkCloseAsync.
 * That method finishes once TotalRemaining is zero or below: it shows the change due, may ask
 * which prints to make, and answers through Callback or by closing the dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.Services.Dependency;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Tuile d'un type de paiement des écrans d'encaissement (Label, ForeColor, BackColor).
    /// </summary>
    public class PaymentTypeItem
    {
        public PaymentType PaymentType { get; set; }

        public string Label => PaymentType.GetPaymentTypeLabel(PaymentType.Type);

        public Color ForeColor => Color.White;

        /// <summary>
        /// The tile of the ESP_Id payment type is sea green; every other type is steel blue.
        /// </summary>
        public Color BackColor => PaymentType.PaymentTypeId == PaymentType.ESP_Id ? Color.SeaGreen : Color.SteelBlue;
    }

    /// <summary>
    /// Encaissement d'un montant cible (Data.TargetTotalPayment) : montant saisi au pavé, puis un
    /// type de paiement ; sans saisie le règlement couvre le reste à payer. Les types TPE passent
    /// par le service de paiement quand il est configuré. Une fois le montant atteint, la boîte
    /// répond true avec SalesOrderPayments et les impressions demandées.
    /// </summary>
    public abstract class SalesOrderCashInViewModelBase<T> : DialogViewModelBase<T> where T : SalesOrderCashInViewModelBase<T>
    {
        /// <summary>
        /// Set only by InitializeAsync; it supplies SalesOrder, TargetTotalPayment and
        /// IsSplitOperation to everything else in the class.
        /// </summary>
        private SalesOrderCashInPartialDialogConfig _Data;
        private ObservableCollection<SalesOrderPayment> _SalesOrderPayments;
        private SalesOrderPayment _SelectedSalesOrderPayment;
        private ObservableCollection<PaymentTypeItem> _PaymentTypes;
        private PaymentTypeItem _SelectedPaymentType;
        private string _Value;
        /// <summary>
        /// The received, remaining and tip totals are recomputed together by RefreshTotals after
        /// each change to SalesOrderPayments; nothing else writes them.
        /// </summary>
        private decimal _TotalReceived;
        private decimal _TotalRemaining;
        private decimal _TotalTips;
        private decimal _FinalMoneyBackValue;
        /// <summary>
        /// Copied from the settings at start. It decides whether an overpayment on a non-ESP type
        /// becomes a tip or is refused.
        /// </summary>
        private bool _IsTipVisible;
        /// <summary>
        /// Once true, new tiles, deletions and a second close are ignored.
        /// </summary>
        private bool _IsCloseVisible;

        #region Properties

        public SalesOrderCashInPartialDialogConfig Data
        {
            get { return _Data; }
            set { SetProperty(ref _Data, value); }
        }

        public ObservableCollection<SalesOrderPayment> SalesOrderPayments
        {
            get { return _SalesOrderPayments; }
            set { SetProperty(ref _SalesOrderPayments, value); }
        }

        public SalesOrderPayment SelectedSalesOrderPayment
        {
            get { return _SelectedSalesOrderPayment; }
            set { SetProperty(ref _SelectedSalesOrderPayment, value); }
        }

        public ObservableCollection<PaymentTypeItem> PaymentTypes
        {
            get { return _PaymentTypes; }
            set { SetProperty(ref _PaymentTypes, value); }
        }

        public PaymentTypeItem SelectedPaymentType
        {
            get { return _SelectedPaymentType; }
            set { SetProperty(ref _SelectedPaymentType, value); }
        }

        /// <summary>
        /// Montant saisi au pavé, dans la culture courante.
        /// </summary>
        public string Value
        {
            get { return _Value; }
            set { SetProperty(ref _Value, value); }
        }

        /// <summary>
        /// Read on every key press, so a keypad key only counts as the separator when it matches
        /// the current culture's separator.
        /// </summary>
        public string DecimalSeparator => CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        public decimal TotalReceived
        {
            get { return _TotalReceived; }
            set { SetProperty(ref _TotalReceived, value); }
        }

        public decimal TotalRemaining
        {
            get { return _TotalRemaining; }
            set { SetProperty(ref _TotalRemaining, value); }
        }

        public decimal TotalTips
        {
            get { return _TotalTips; }
            set { SetProperty(ref _TotalTips, value); }
        }

        /// <summary>
        /// Rendu monnaie : ce qui a été reçu au-delà du montant cible.
        /// </summary>
        public decimal FinalMoneyBackValue
        {
            get { return _FinalMoneyBackValue; }
            set { SetProperty(ref _FinalMoneyBackValue, value); }
        }

        public bool IsTipVisible
        {
            get { return _IsTipVisible; }
            set { SetProperty(ref _IsTipVisible, value); }
        }

        /// <summary>
        /// Vrai une fois le montant cible atteint (récapitulatif).
        /// </summary>
        public bool IsCloseVisible
        {
            get { return _IsCloseVisible; }
            set { SetProperty(ref _IsCloseVisible, value); }
        }

        /// <summary>
        /// The three print flags stay false unless SelectPrintAsync gets a choice; a cancelled
        /// choice leaves them all false.
        /// </summary>
        public bool IsPrintReceiptRequested { get; set; }

        public bool IsPrintCBTransactionRequested { get; set; }

        public bool IsPrintProofRequested { get; set; }

        /// <summary>
        /// Vrai si un règlement a été fait par le terminal de paiement (code d'opération et type TPE).
        /// </summary>
        public bool HasTpeTransaction
        {
            get { return SalesOrderPayments != null && SalesOrderPayments.Any(it => !string.IsNullOrEmpty(it.OperationCode) && PaymentType.IsTPEType(it.Type)); }
        }

        #endregion

        /// <summary>
        /// Any navigation data other than a SalesOrderCashInPartialDialogConfig leaves every
        /// property unset.
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            if (navigationData is SalesOrderCashInPartialDialogConfig)
            {
                Data = navigationData as SalesOrderCashInPartialDialogConfig;
                Title = "Encaissement : " + Data.SalesOrder.DisplayName;
                IsTipVisible = SettingsService.IsTipVisible;
                // Null entries from the manager are skipped, so each tile has a PaymentType.
                PaymentTypes = new ObservableCollection<PaymentTypeItem>(ASPaymentTypeManager.GetCustomPaymentTypes().Where(it => it != null).Select(it => new PaymentTypeItem { PaymentType = it }));
                SalesOrderPayments = new ObservableCollection<SalesOrderPayment>();
                Value = string.Empty;
                // With no payments yet, TotalReceived is 0 and TotalRemaining equals the target,
                // for example 42.00.
                RefreshTotals();
            }
            return Task.FromResult(true);
        }

        private void RefreshTotals()
        {
            // DefaultIfEmpty makes the sum 0 on an empty list instead of relying on an empty
            // sequence.
            TotalReceived = SalesOrderPayments.Select(it => it.TotalValue).DefaultIfEmpty().Sum();
            TotalTips = SalesOrderPayments.Select(it => it.TipValue).DefaultIfEmpty().Sum();
            // This can go negative. For a target of 12.50 paid with 20.00 in cash, TotalRemaining
            // is -7.50, and TryOkCloseAsync turns that into 7.50 of change.
            TotalRemaining = Data.TargetTotalPayment - TotalReceived;
        }

        #region Keypad

        /// <summary>
        /// A fresh Command is built on each read of the property; the state lives in Value, not in
        /// the command.
        /// </summary>
        public ICommand CharCommand => new Command<string>(c =>
        {
            // Un seul séparateur décimal
            if (c == DecimalSeparator && (Value ?? string.Empty).Contains(DecimalSeparator))
                return;
            // Value starts as empty after InitializeAsync; appending to a null string also gives
            // just the key.
            Value += c;
        });

        public ICommand BackSpaceCharCommand => new Command(() =>
        {
            if (!string.IsNullOrEmpty(Value))
                Value = Value.Substring(0, Value.Length - 1);
        });

        /// <summary>
        /// Adds or drops a leading minus. A negative amount later passes the zero check and lowers
        /// TotalReceived.
        /// </summary>
        public ICommand ToggleSignCommand => new Command(() =>
        {
            var value = Value ?? string.Empty;
            Value = value.StartsWith("-") ? value.Substring(1) : "-" + value;
        });

        #endregion

        #region Payments

        /// <summary>
        /// Lancée par la sélection d'une tuile : le paramètre est l'argument de l'évènement de la
        /// liste, sinon la tuile est SelectedPaymentType.
        /// </summary>
        public ICommand PaymentTypeSelectedCommand => new Command<object>(async (arg) =>
        {
            // The list event carries the tapped tile; any other parameter falls back to the bound
            // SelectedPaymentType.
            var item = arg is SelectedItemChangedEventArgs ? (arg as SelectedItemChangedEventArgs).SelectedItem as PaymentTypeItem : SelectedPaymentType;
            // IsBusy is true while a terminal payment is pending, so a second tile cannot start
            // another one.
            if (item == null || IsBusy || IsCloseVisible)
                return;
            // Clearing the selection lets the same tile be tapped again for a second payment of
            // that type.
            SelectedPaymentType = null;
            await AddPaymentAsync(item.PaymentType);
        });

        public ICommand DeleteSalesOrderPaymentCommand => new Command<SalesOrderPayment>(async (salesOrderPayment) =>
        {
            if (salesOrderPayment == null || IsCloseVisible)
                return;
            // Un règlement passé sur le terminal ne s'annule pas ici
            if (!string.IsNullOrEmpty(salesOrderPayment.OperationCode) && PaymentType.IsTPEType(salesOrderPayment.Type))
            {
                await DialogService.ShowAlertAsync("Un règlement CB ne peut pas être supprimé.", "Attention", "OK");
                return;
            }
            // Removing a payment raises TotalRemaining again, so the next tile tap without input
            // covers the new remainder.
            SalesOrderPayments.Remove(salesOrderPayment);
            RefreshTotals();
        });

        private async Task AddPaymentAsync(PaymentType paymentType)
        {
            // Sans saisie, le règlement couvre le reste à payer
            decimal amount = TotalRemaining;
            // Input such as "12,5" under a comma culture parses to 12.5. Input that does not parse
            // becomes zero and is refused just below. NumberStyles.Number accepts a leading minus.
            if (!string.IsNullOrEmpty(Value) && !decimal.TryParse(Value, NumberStyles.Number, CultureInfo.CurrentCulture, out amount))
                amount = decimal.Zero;
            // Zero also occurs when nothing was typed and nothing remains.
            if (amount == decimal.Zero)
            {
                await DialogService.ShowToastAsync("Saisir un montant", 1);
                return;
            }

            // Au-delà du reste à payer : rendu monnaie en espèces, pourboire pour les autres types
            decimal tip = decimal.Zero;
            // For example, with 12.50 remaining and 15.00 typed on a card type, tip becomes 2.50
            // and amount becomes 12.50. The ESP_Id type skips this, so the excess stays in the
            // amount and shows up as change.
            if (paymentType.PaymentTypeId != PaymentType.ESP_Id && TotalRemaining > decimal.Zero && amount > TotalRemaining)
            {
                if (!IsTipVisible)
                {
                    await DialogService.ShowToastAsync("Montant supérieur au reste à payer", 2);
                    return;
                }
                tip = amount - TotalRemaining;
                amount = TotalRemaining;
            }

            // The terminal is used only when the type is a TPE type, the app is CarrePAY, the
            // payment-service setting is on, and Nepting or Yavin is set. Otherwise the payment is
            // recorded at once with no operation code.
            if (PaymentType.IsTPEType(paymentType.Type) && Appx.IsCarrePAY && SettingsService.PayUsePaymentService
                && (Appx.IsCarrePAYWithNepting || Appx.IsCarrePAYWithYavin))
            {
                // Cleared only by TerminalAccepted or TerminalRefused, on the main thread, once
                // the terminal callback arrives.
                IsBusy = true;
                if (Appx.IsCarrePAYWithNepting)
                    NeptingPayment(paymentType, amount, tip);
                else
                    YavinPayment(paymentType, amount, tip);
            }
            else
            {
                await AddPaymentAsync(paymentType.Type, amount, tip, null);
            }
        }

        /// <summary>
        /// Runs in two steps when not logged in: the login callback calls this method again with
        /// the same arguments, and it continues only if the login succeeded.
        /// </summary>
        private void NeptingPayment(PaymentType paymentType, decimal amount, decimal tip)
        {
            // Connexion au terminal d'abord si besoin
            if (!Appx.IsNeptingLogged)
            {
                ASPaymentServiceManager.NeptingLogIn(ASUserManager.GetCurrentUserLogin(), (login) =>
                {
                    if (Appx.IsNeptingLogged)
                        NeptingPayment(paymentType, amount, tip);
                    else
                        TerminalRefused("Echec identification terminal. " + login?.ExtendedResultText);
                });
                return;
            }

            // Montant éligible titre-restaurant : tout le montant pour la carte titre-restaurant
            var lunchVoucherEligibleAmount = paymentType.Type == "CB CRT" ? amount : decimal.Zero;
            // A zero tip is sent as null rather than 0.
            ASPaymentServiceManager.NeptingTransaction(amount, "Debit", null, lunchVoucherEligibleAmount, tip > decimal.Zero ? tip : (decimal?)null,
                false, false, Data.SalesOrder, (response) =>
                {
                    if (response != null && response.GlobalStatus == "1")
                    {
                        int tipsInCents;
                        // The terminal reports tips in cents, so "250" gives 2.50 and replaces the
                        // requested tip. A value that cannot be parsed keeps the requested tip.
                        if (int.TryParse(response.TipsAmount, out tipsInCents))
                            tip = tipsInCents / 100m;
                        // The authorization number is preferred as the operation code, with the
                        // merchant transaction id as the fallback.
                        TerminalAccepted(paymentType, amount, tip, response.AuthorizationNumber ?? response.MerchantTrsId);
                    }
                    else
                        TerminalRefused(response?.ExtendedResultText);
                });
        }

        private void YavinPayment(PaymentType paymentType, decimal amount, decimal tip)
        {
            // The request amount is in cents and includes the tip. For example, 12.50 plus 2.50
            // gives 1500. The int cast drops any fraction of a cent.
            var request = new PaymentRequest
            {
                Amount = (int)((amount + tip) * 100),
                Currency = SettingsService.PayCurrency,
                TransactionType = "Debit",
                Reference = Data.SalesOrder.DisplayName,
                CartId = Data.SalesOrder.SalesOrderId.ToString(),
                ForcePayment = SettingsService.PayForcePayment,
                ShowPostpay = SettingsService.PayShowPostpay,
                ShowPrepay = SettingsService.PayShowPrepay
            };
            ASPaymentServiceManager.GetPaymentService().StartYavinPayment(request, (response) =>
            {
                // StatusCode reste 0 quand l'application de paiement n'a pas répondu Ok
                if (response != null && response.StatusCode != 0 && response.Status != "ko")
                    TerminalAccepted(paymentType, amount, tip, response.TransactionId);
                else
                    TerminalRefused(response?.Status);
            });
        }

        private void TerminalAccepted(PaymentType paymentType, decimal amount, decimal tip, string operationCode)
        {
            // Terminal callbacks are marshalled to the main thread before the bound collections
            // and IsBusy are touched.
            Device.BeginInvokeOnMainThread(async () =>
            {
                IsBusy = false;
                // A missing code becomes an empty string. With an empty code, the payment is not
                // counted by HasTpeTransaction and can still be deleted.
                await AddPaymentAsync(paymentType.Type, amount, tip, operationCode ?? string.Empty);
            });
        }

        private void TerminalRefused(string message)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                IsBusy = false;
                await DialogService.ShowAlertAsync("Paiement non abouti.\n" + message, "Attention", "OK");
            });
        }

        private async Task AddPaymentAsync(string type, decimal amount, decimal tip, string operationCode)
        {
            var salesOrderPayment = ASSalesOrderPaymentManager.NewPaymentToSalesOrderOffline(type, amount);
            // Each payment gets a fresh id and is tied to the order of Data. It is held only in
            // SalesOrderPayments until the caller reads them.
            salesOrderPayment.SalesOrderPaymentId = Guid.NewGuid();
            salesOrderPayment.SalesOrderId = Data.SalesOrder.SalesOrderId;
            salesOrderPayment.TipValue = tip;
            salesOrderPayment.OperationCode = operationCode;
            salesOrderPayment.CreateUserLogin = ASUserManager.GetCurrentUserLogin();
            salesOrderPayment.CreatePosMachineName = ASPosMachineManager.GetCurrentPosMachineName();
            SalesOrderPayments.Add(salesOrderPayment);
            // Clearing the input makes the next tile tap default to the new remainder.
            Value = string.Empty;
            RefreshTotals();
            await TryOkCloseAsync();
        }

        /// <summary>
        /// Montant atteint : récapitulatif (rendu), choix des impressions pour une séparation, puis
        /// réponse true.
        /// </summary>
        private async Task TryOkCloseAsync()
        {
            // Any remaining amount above zero keeps the dialog open for more payments.
            if (TotalRemaining > decimal.Zero)
                return;

            // For example, a remainder of -7.50 shows 7.50 of change; an exact payment shows 0.
            FinalMoneyBackValue = -TotalRemaining;
            IsCloseVisible = true;

            // Runs before the answer, so the caller sees the chosen print flags.
            if (IsPrintChoiceAsked)
                await SelectPrintAsync();

            // The caller's callback is used when one was given; otherwise the dialog closes itself
            // with true.
            if (Callback != null)
                Callback(true, (T)this);
            else
                await NavigationService.CloseDialogAsync(true);
        }

        /// <summary>
        /// Vrai quand les règlements de la boîte clôturent une commande (part d'une séparation).
        /// </summary>
        protected virtual bool IsPrintChoiceAsked => Data.IsSplitOperation;

        private Task SelectPrintAsync()
        {
            // Turns the choice dialog's callback into an awaitable task, so TryOkCloseAsync waits
            // for the answer before it responds.
            var done = new TaskCompletionSource<bool>();
            var choices = new List<ChoiceItem>
            {
                new ChoiceItem { Value = "N", Name = "Pas d'impression" },
                new ChoiceItem { Value = "R", Name = "Ticket" }
            };
            // The "RC" choice is offered only when at least one payment went through the terminal
            // with an operation code.
            if (HasTpeTransaction)
                choices.Add(new ChoiceItem { Value = "RC", Name = "Ticket et reçus CB" });
            if (SettingsService.IsPrintProofVisible)
                choices.Add(new ChoiceItem { Value = "P", Name = "Justificatif" });

            NavigationService.ShowChoiceDialogAsync("Impression", "Rendu : " + FinalMoneyBackValue.ToString("0.00"), choices, null, async (dialogResult, choice) =>
            {
                // Closes the choice dialog itself before the flags are set.
                await NavigationService.CloseDialogAsync(true);
                if (dialogResult == true && choice != null)
                {
                    // Both "R" and "RC" print the ticket; only "RC" also prints the card receipts,
                    // and "P" prints only the proof.
                    IsPrintReceiptRequested = choice.Value == "R" || choice.Value == "RC";
                    IsPrintCBTransactionRequested = choice.Value == "RC";
                    IsPrintProofRequested = choice.Value == "P";
                }
                // Completes on every outcome, including a cancelled choice, so the awaiting close
                // always goes on.
                done.TrySetResult(true);
            });
            return done.Task;
        }

        #endregion

        public ICommand CancelCommand => new Command(async () =>
        {
            // Cancelling is ignored while a terminal payment is pending.
            if (IsBusy)
                return;
            // Des règlements saisis : ceux du terminal empêchent d'abandonner, les autres demandent confirmation
            if (SalesOrderPayments != null && SalesOrderPayments.Count > 0)
            {
                if (HasTpeTransaction)
                {
                    await DialogService.ShowAlertAsync("Des règlements CB ont été saisis.\nVeuillez encaisser en totalité.", "Attention", "OK");
                    return;
                }
                if (!await DialogService.ShowConfirmAsync("Des règlements ont été saisis.\nVoulez-vous vraiment abandonner les règlements?", "Attention", "OUI", "NON"))
                    return;
                // After confirmation, the entered payments are dropped so the caller gets an empty
                // list along with false.
                SalesOrderPayments.Clear();
            }
            // Answers false through the callback when there is one; otherwise it closes the
            // dialog, passing true to CloseDialogAsync.
            if (Callback != null)
                Callback(false, (T)this);
            else
                await NavigationService.CloseDialogAsync(true);
        });
    }
}
