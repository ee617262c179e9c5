/*
 * Copies the card payment settings into bindable properties when the page appears, lets the user
 * change them, and writes them back to SettingsService when it disappears. The payment service is
 * picked from a list of (number, name) pairs built from EPaymentService. After saving, the two
 * Appx flags are recomputed from the stored values. Neither GoBackwardCommand nor the back button
 * writes anything; they only answer the callback with true or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using JalvoVan.Models;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Dialog for the card payment service: which payment application is used (EPaymentService)
    /// and the Nepting ticket and tip options. Values are read from SettingsService in OnAppearing
    /// and written back in OnDisappearing.
    /// </summary>
    public class ConfigPaymentServiceDialogViewModel : DialogViewModelBase<ConfigPaymentServiceDialogViewModel>
    {
        /// <summary>
        /// This flag is only read from the settings; this dialog never writes it back.
        /// </summary>
        bool _IsCarrePAY;

        /// <summary>
        /// Item1 is the EPaymentService number, in the same int form as
        /// SettingsService.SelectedPaymentService; Item2 is the enum name shown in the list.
        /// </summary>
        List<Tuple<int, string>> _PaymentServices;
        Tuple<int, string> _SelectedPaymentService;

        bool _PayUsePaymentService;
        bool _NeptingPromptTips;
        bool _PayPrintClientTicketOnTerminal;
        bool _PayPrintClientTicketOnPOS;
        bool _PayPrintMerchantTicketOnTerminal;
        bool _PayPrintMerchantTicketOnPOS;

        // Constructor
        public ConfigPaymentServiceDialogViewModel() : base()
        {
            Title = "Service de paiement";
        }


        // PAY
        public bool IsCarrePAY { get => _IsCarrePAY; set => SetProperty(ref _IsCarrePAY, value); }


        // --------------------------- System ---------------------------
        public override void OnBackButtonPressed() { Callback?.Invoke(false, this); }

        /// <summary>
        /// Every field is reloaded from SettingsService each time the page appears, so the dialog
        /// always opens on the stored values.
        /// </summary>
        public override void OnAppearing()
        {
            IsCarrePAY = SettingsService.IsCarrePAY;

            // The entries are listed as None, Nepting, Yavin. The selection is matched by number,
            // so this order only affects what is displayed.
            var paymentServices = new List<Tuple<int, string>>();
            paymentServices.Add(new Tuple<int, string>((int)EPaymentService.None, EPaymentService.None.ToString()));
            paymentServices.Add(new Tuple<int, string>((int)EPaymentService.Nepting, EPaymentService.Nepting.ToString()));
            paymentServices.Add(new Tuple<int, string>((int)EPaymentService.Yavin, EPaymentService.Yavin.ToString()));
            PaymentServices = paymentServices;
            // An unknown stored number leaves the selection null; the stored value is then kept.
            SelectedPaymentService = paymentServices.FirstOrDefault(it => it.Item1 == SettingsService.SelectedPaymentService);

            // Each option is copied as is; nothing here links the ticket switches to the chosen
            // service.
            PayUsePaymentService = SettingsService.PayUsePaymentService;
            NeptingPromptTips = SettingsService.NeptingPromptTips;
            PayPrintClientTicketOnTerminal = SettingsService.PayPrintClientTicketOnTerminal;
            PayPrintClientTicketOnPOS = SettingsService.PayPrintClientTicketOnPOS;
            PayPrintMerchantTicketOnTerminal = SettingsService.PayPrintMerchantTicketOnTerminal;
            PayPrintMerchantTicketOnPOS = SettingsService.PayPrintMerchantTicketOnPOS;
        }

        /// <summary>
        /// Setting a new list raises its change, so a bound picker reloads before
        /// SelectedPaymentService is matched against it.
        /// </summary>
        public List<Tuple<int, string>> PaymentServices { get => _PaymentServices; set => SetProperty(ref _PaymentServices, value); }
        public Tuple<int, string> SelectedPaymentService { get => _SelectedPaymentService; set => SetProperty(ref _SelectedPaymentService, value); }

        public bool PayUsePaymentService { get => _PayUsePaymentService; set => SetProperty(ref _PayUsePaymentService, value); }
        public bool NeptingPromptTips { get => _NeptingPromptTips; set => SetProperty(ref _NeptingPromptTips, value); }
        public bool PayPrintClientTicketOnTerminal { get => _PayPrintClientTicketOnTerminal; set => SetProperty(ref _PayPrintClientTicketOnTerminal, value); }
        public bool PayPrintClientTicketOnPOS { get => _PayPrintClientTicketOnPOS; set => SetProperty(ref _PayPrintClientTicketOnPOS, value); }
        public bool PayPrintMerchantTicketOnTerminal { get => _PayPrintMerchantTicketOnTerminal; set => SetProperty(ref _PayPrintMerchantTicketOnTerminal, value); }
        public bool PayPrintMerchantTicketOnPOS { get => _PayPrintMerchantTicketOnPOS; set => SetProperty(ref _PayPrintMerchantTicketOnPOS, value); }


        // --------------------------- Lifecycle ---------------------------
        public override void OnDisappearing()
        {
            // Only Item1 is saved, so the stored number stays in the int form that OnAppearing
            // matches against.
            base.OnDisappearing();
            if (SelectedPaymentService != null)
                SettingsService.SelectedPaymentService = SelectedPaymentService.Item1;
            // The switches are written every time, whether or not they changed.
            SettingsService.PayUsePaymentService = PayUsePaymentService;
            SettingsService.NeptingPromptTips = NeptingPromptTips;
            SettingsService.PayPrintClientTicketOnTerminal = PayPrintClientTicketOnTerminal;
            SettingsService.PayPrintClientTicketOnPOS = PayPrintClientTicketOnPOS;
            SettingsService.PayPrintMerchantTicketOnTerminal = PayPrintMerchantTicketOnTerminal;
            SettingsService.PayPrintMerchantTicketOnPOS = PayPrintMerchantTicketOnPOS;

            // The screens read the payment mode from Appx, which the App fills at start; it is
            // refreshed here the same way so the choice applies without a restart.
            Appx.IsCarrePAYWithNepting = SettingsService.IsCarrePAY && SettingsService.SelectedPaymentService == (int)EPaymentService.Nepting;
            // Both flags read the stored value, so a null selection keeps the earlier service.
            // With IsCarrePAY true and Nepting stored, IsCarrePAYWithNepting is true and
            // IsCarrePAYWithYavin false; with None stored, or IsCarrePAY false, both are false.
            Appx.IsCarrePAYWithYavin = SettingsService.IsCarrePAY && SettingsService.SelectedPaymentService == (int)EPaymentService.Yavin;
        }

        /// <summary>
        /// Answers true to the caller; the settings themselves are saved only in OnDisappearing.
        /// </summary>
        public ICommand GoBackwardCommand => new Command(() => { Callback?.Invoke(true, this); });
    }
}
