/*
 * Shows a header strip with connection state, battery level and server time, and refreshes it
 * every 25 seconds while the host page is visible. The host page must call OnAppearing and
 * OnDisappearing so the repeating timer starts and stops. Message holds the text from the last
 * server check, and a tap shows it in an alert.
 */
using JalvoVan.Services;
using JalvoVan.Services.Dialog;
using JalvoVan.Services.Settings;
using JalvoVan.ViewModels.Base;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeaderStateView : ContentView
    {
        /// <summary>
        /// _TimerGeneration works with IsStarted. A timer from an earlier appearance stops even if
        /// the view has appeared again before that timer fires. Example: appear (generation 1),
        /// disappear, appear within 25 seconds (generation 2); the first timer sees 1 != 2 and
        /// returns false, so only one timer keeps running.
        /// </summary>
        private bool IsStarted = false;
        private int _TimerGeneration = 0;
        private ISettingsService _SettingsService;
        private IPosMachineService _PosMachineService;
        private IDialogService _DialogService;
        /// <summary>
        /// Only the server-ping path writes this value, so the network-only path keeps the previous
        /// text.
        /// </summary>
        public string Message { get; set; }
        public HeaderStateView()
        {
            InitializeComponent();
            _SettingsService = ViewModelLocator.Resolve<ISettingsService>();
            _PosMachineService = ViewModelLocator.Resolve<IPosMachineService>();
            _DialogService = ViewModelLocator.Resolve<IDialogService>();
        }
        /// <summary>
        /// Callers don't wait for this method, and the labels change as each awaited call returns.
        /// </summary>
        public async void RefreshInfos(bool withServerPing)
        {
            string connectionType = _SettingsService.UseWebApi ? "Api" : "Local";

            // Skipping the ping, either by request or while the app sleeps, falls back to checking
            // device network state only.
            if (withServerPing && !Models.Appx.Instance.IsSleeping)
            {
                try
                {

                    string ret = await _PosMachineService.GetServerMachineNameAsync();
                    LabelConnectionStatus.Text = $"{connectionType} OK";
                    LabelConnectionStatus.TextColor = Color.White;
                    Message = ret;

                    // The messages the server keeps for this terminal (not those it sent) are shown
                    // as notifications.
                    string posMachineName = Models.ASPosMachineManager.GetCurrentPosMachineName();
                    // A null reply is treated as no messages.
                    foreach (var message in await _PosMachineService.GetNewMessagesAsync(posMachineName) ?? new Brimera.Objects.Message[0])
                        if (message.SourcePosMachine != posMachineName)
                            Models.Appx.Instance.Op.NotificationManager.SendNotification(message.ActionLabel, message.Content);
                }
                catch (Exception ex)
                {
                    // A failure of either server call lands here, and the exception text is kept
                    // for the tap alert.
                    LabelConnectionStatus.Text = $"{connectionType} KO";
                    LabelConnectionStatus.TextColor = Color.Red;
                    Message = $"{connectionType} KO:{ex.Message}";
                }


            }
            else
            {

                // Only Internet or Local access counts as OK; any other state shows KO.
                if (Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet || Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Local)
                {
                    LabelConnectionStatus.Text = $"{connectionType} OK";
                    LabelConnectionStatus.TextColor = Color.White;
                }
                else
                {
                    LabelConnectionStatus.Text = $"{connectionType} KO";
                    LabelConnectionStatus.TextColor = Color.Red;
                }

            }

            // ChargeLevel runs from 0 to 1, and "P" shows it as a percentage, so 0.2 reads as
            // about 20 %.
            LabelBatteryStatus.Text = $"Pwr : {Xamarin.Essentials.Battery.ChargeLevel:P}";

            // Red at 20 % or below.
            if (Xamarin.Essentials.Battery.ChargeLevel <= .2)
                LabelBatteryStatus.TextColor = Color.Red;
            else
                LabelBatteryStatus.TextColor = Color.White;

            // Shows server time as short weekday, day of month and 24-hour time.
            LabelTimeStatus.Text = Brimera.ApplicationObjects.SystemConfig.ServerDateTimeNow.ToString("ddd dd HH:mm");

        }
        internal void OnAppearing()
        {
            if (!this.IsStarted)
            {
                this.IsStarted = true;
                // Each start gets a new generation that its own timer callback captures.
                int generation = ++this._TimerGeneration;
                this.RefreshInfos(true);
                Device.StartTimer(TimeSpan.FromSeconds(25), () =>
                {
                    if (!this.IsStarted || generation != this._TimerGeneration)
                        return false;
                    this.RefreshInfos(true);
                    // Returning false ends the timer once OnDisappearing has cleared the flag.
                    return this.IsStarted;
                });
            }
        }
        internal void OnDisappearing()
        {
            // The timer is not cancelled here; it ends on its next tick, up to 25 seconds later.
            this.IsStarted = false;
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The alert call is not awaited, so the handler returns at once.
            _DialogService.ShowAlertAsync(this.Message, "Information", "Fermer");
        }
    }
}
