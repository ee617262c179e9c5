/*
 * Drives the app's settings dialogs and its about dialog through their rendered controls, checking
 * that each one shows the stored value from the settings service and writes back what the user
 * changes. The helpers find a control by the label text that comes before it in the same layout,
 * set its value on the main looper, and tap bound commands through the shared AppHost. Each test
 * reaches the settings from the home page through its customize command and leaves through the
 * back command. The settings persist across the tests of the "app" collection, so each test
 * snapshots what it touches and restores it in a finally block on the main looper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.Services.RequestProvider;
using JalvoVan.Services.Settings;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using JalvoVan.ViewModels.Dialogs;
using Xamarin.Forms;
using Xunit;
using MainLooper = Android.App.MainLooper;

namespace JalvoVan.Tests
{
    /// <summary>
    /// The settings (home page "Ajuster") and the about dialog (from the init dialog), used on their
    /// pages as a user does: switches toggled, entries typed, pickers picked, buttons tapped. Every
    /// test puts back the settings it changed.
    /// </summary>
    [Collection("app")]
    public class SettingsTests
    {
        /// <summary>
        /// The fixture shared by the "app" collection, which xUnit injects into the constructor;
        /// all these tests run against the one app instance it hosts.
        /// </summary>
        readonly AppHost _host;
        public SettingsTests(AppHost host) { _host = host; }

        /// <summary>
        /// A property rather than a field, so the service is looked up from the locator each time
        /// it is read.
        /// </summary>
        static ISettingsService Settings => ViewModelLocator.Resolve<ISettingsService>();

        /// <summary>
        /// The administrator code is the local day of the month and the hour, two digits each: on
        /// the 7th at 09:40 it is "0709". It is computed at each read, which is just before it is
        /// typed.
        /// </summary>
        static string AdminCode => DateTime.Now.ToString("ddHH");

        #region Page helpers

        /// <summary>The control of type T that follows the label showing the text (same row or next line).</summary>
        static T After<T>(string label) where T : View
        {
            // Searches every element under the top page. Single throws when no label, or more than
            // one label, shows this text, so the label texts used here must be unique on the page.
            var l = AppHost.All(AppHost.Top).OfType<Label>().Single(it => it.Text == label);
            // The cast requires the label to sit directly in a Layout<View>. The control sought
            // must be a later child of that same layout, such as the next view in a row or a
            // column.
            var siblings = ((Layout<View>)l.Parent).Children;
            // Skips any views of other types between the label and the control and takes the first
            // T after the label; First throws if none follows.
            return siblings.Skip(siblings.IndexOf(l) + 1).OfType<T>().First();
        }

        static void TapButton(string text)
        {
            // Matches the exact button text, and Single fails when the text is duplicated. The tap
            // goes through the button's bound command and parameter rather than a click.
            var button = AppHost.All(AppHost.Top).OfType<Button>().Single(b => b.Text == text);
            AppHost.Tap(button.Command, button.CommandParameter);
        }

        static void Toggle(string label)
        {
            var sw = After<Switch>(label);
            // The switch is flipped on the main looper, where the bindings run. RunUntilIdle then
            // lets the handlers started by the change finish, so callers can assert on the stored
            // setting right away.
            MainLooper.Invoke(() => sw.IsToggled = !sw.IsToggled);
            MainLooper.RunUntilIdle();
        }

        static void Type(string label, string text)
        {
            var entry = After<Entry>(label);
            // Unlike Toggle, this does not drain the looper, so every caller asserts only after a
            // later Back.
            MainLooper.Invoke(() => entry.Text = text);
        }

        static void Pick(string label, Func<object, bool> item)
        {
            var picker = After<Picker>(label);
            // The items are copied to a list so that FindIndex can give the position of the first
            // item the predicate accepts.
            var items = picker.ItemsSource.Cast<object>().ToList();
            // When no item matches, FindIndex returns -1 and the picker ends with no selection
            // instead of failing here, so a predicate that matches nothing only shows up in a
            // later assertion.
            MainLooper.Invoke(() => picker.SelectedIndex = items.FindIndex(it => item(it)));
        }

        /// <summary>
        /// Callers cast the result to Tuple&lt;int, string&gt; for value/text pickers, or to string
        /// for pickers that list names.
        /// </summary>
        static object Picked(string label) => After<Picker>(label).SelectedItem;

        static void Back()
        {
            // The back command is found by reflection on whatever the top page's binding context
            // is.
            var vm = AppHost.Top.BindingContext;
            // If the context has no public GoBackwardCommand, GetProperty returns null and this
            // call throws.
            AppHost.Tap((System.Windows.Input.ICommand)vm.GetType().GetProperty("GoBackwardCommand").GetValue(vm));
        }

        static SettingsDialogViewModel OpenSettings(UserActionViewModel home)
        {
            // This opens the settings directly only while the configuration is not protected; the
            // protected case taps CustomizeCommand itself and types a code.
            AppHost.Tap(home.CustomizeCommand);
            // Returns once the settings view model is the binding context of the top page.
            return AppHost.WaitForTop<SettingsDialogViewModel>();
        }

        static T Open<T>(string button) where T : class
        {
            // Taps the button with this text on the current top page, then waits until the
            // dialog's view model is on top and returns it.
            TapButton(button);
            return AppHost.WaitForTop<T>();
        }

        static void CloseSettings(UserActionViewModel home)
        {
            // Back from the settings list, then wait until the home view model is again the top
            // page's binding context, compared by reference.
            Back();
            AppHost.WaitFor(() => AppHost.Top.BindingContext == home);
        }

        static void TypeCode(string code)
        {
            // The code prompt is an input dialog. It is used both for a user's connection code and
            // for the administrator code.
            var input = AppHost.WaitForTop<InputDialogViewModel>();
            // The value is set on the main looper before OK is tapped, so the command reads the
            // typed code.
            MainLooper.Invoke(() => input.Value = code);
            AppHost.Tap(input.OkCommand);
        }

        #endregion

        [Fact]
        public void EachSettingsDialogShowsTheStoredValuesAndSavesWhatItChanges()
        {
            // The values in the tuple are the fourteen settings this test changes, in the same
            // order as the deconstruction in the finally block.
            var s = Settings;
            var saved = (s.KeyboardFontSize, s.SalesOrderKeyBoardHeight, s.IsTipVisible, s.ConfigTimeOutInH, s.OrderMode, s.AdjectiveMode,
                s.ReceiptPrinterSelectionMode, s.SelectedPaymentService, s.BluetoothPrinterName, s.AddSalesOrderDetailCommandPosition,
                s.RemoveSalesOrderDetailCommandPosition, s.DefaultSalesTypeName, s.CustomPaymentTypes, s.MasterMachineName);
            var home = _host.Home();
            try
            {
                // Start from known values: font size 12, so that the picker is expected to show
                // "12", and empty sales and payment type lists, so that the later selections give
                // exactly "BAR,DIR" and "CB,ESP".
                MainLooper.Invoke(() => { s.KeyboardFontSize = 12; s.DefaultSalesTypeName = ""; s.CustomPaymentTypes = ""; });
                OpenSettings(home);

                Open<KeyboardSettingsDialogViewModel>("Clavier");
                // The picker items are (value, display text) pairs; this checks the text shown for
                // the stored size.
                Assert.Equal("12", ((Tuple<int, string>)Picked("Taille de police du clavier")).Item2);
                Pick("Taille de police du clavier", it => ((Tuple<int, string>)it).Item1 == 14);
                // 900 is above the range named in the label. The stored height asserted below is
                // 520, the upper bound, so an out-of-range entry is clamped rather than refused.
                Type("Hauteur du clavier (160 à 520)", "900");
                Back();
                // Waiting for the settings list to be back on top makes sure the keyboard dialog
                // has finished leaving before the settings are read.
                AppHost.WaitForTop<SettingsDialogViewModel>();
                Assert.Equal(14, s.KeyboardFontSize);
                Assert.Equal(520, s.SalesOrderKeyBoardHeight);

                Open<CashInActionSettingsDialogViewModel>("Encaissement");
                // The switch opens at the stored value, and one toggle must store the opposite.
                Assert.Equal(saved.IsTipVisible, After<Switch>("Pourboire").IsToggled);
                Toggle("Pourboire");
                Back();
                Assert.Equal(!saved.IsTipVisible, s.IsTipVisible);

                Open<TechnicalSettingsDialogViewModel>("Technique");
                Assert.Equal(saved.ConfigTimeOutInH.ToString(), After<Entry>("Validité de la configuration (heures, 1 à 168)").Text);
                Type("Validité de la configuration (heures, 1 à 168)", "48");
                Pick("Caisse maître", it => (string)it == "CAISSE1");
                Back();
                Assert.Equal(48, s.ConfigTimeOutInH);
                Assert.Equal("CAISSE1", s.MasterMachineName);

                Open<MapSettingsDialogViewModel>("Plan de salle");
                Pick("Mode de commande", it => ((Tuple<int, string>)it).Item1 == (int)EOrderMode.Both);
                Back();
                Assert.Equal((int)EOrderMode.Both, s.OrderMode);

                Open<SalesOrderDetailSettingsDialogViewModel>("Saisie des articles");
                // Picks the first mode that differs from the stored one and then reads back which
                // one that was, so the test holds whatever mode was stored before.
                Pick("Saisie des commentaires", it => ((Tuple<int, string>)it).Item1 != saved.AdjectiveMode);
                var adjectiveMode = ((Tuple<int, string>)Picked("Saisie des commentaires")).Item1;
                Back();
                Assert.Equal(adjectiveMode, s.AdjectiveMode);

                Open<PrintingSettingsDialogViewModel>("Impression");
                // Picks the first selection mode that differs from the stored one, for the same
                // reason as the comment entry mode.
                Pick("Sélection de l'imprimante ticket", it => ((Tuple<int, string>)it).Item1 != saved.ReceiptPrinterSelectionMode);
                var selectionMode = ((Tuple<int, string>)Picked("Sélection de l'imprimante ticket")).Item1;
                Back();
                Assert.Equal(selectionMode, s.ReceiptPrinterSelectionMode);

                Open<ConfigPaymentServiceDialogViewModel>("Service de paiement");
                // The payment application is chosen by its display text, but the stored setting is
                // the int value of the EPaymentService member.
                Pick("Application de paiement", it => ((Tuple<int, string>)it).Item2 == "Nepting");
                Back();
                Assert.Equal((int)EPaymentService.Nepting, s.SelectedPaymentService);

                // The paired printers come from the device (the stand-in's "InnerPrinter").
                Open<ConfigPrinterServiceDialogViewModel>("Imprimante du terminal");
                // This picker lists plain printer names rather than value/text pairs.
                Pick("Imprimante Bluetooth", it => (string)it == "InnerPrinter");
                Back();
                Assert.Equal("InnerPrinter", s.BluetoothPrinterName);

                var touches = Open<OrderTouchesAdminDialogViewModel>("Ordre des touches de commande");
                // The selected row is set on the view model directly. "Descendre" then moves it
                // one place down, and "VALIDER" saves the order.
                MainLooper.Invoke(() => touches.SelectedItem = touches.Items.Single(it => it.Code == "AddSalesOrderDetail"));
                TapButton("Descendre");
                TapButton("VALIDER");
                AppHost.WaitForTop<SettingsDialogViewModel>();
                // Only the order of the two commands is checked, not their numbers, so this holds
                // whatever numbering the list uses.
                Assert.True(s.AddSalesOrderDetailCommandPosition > s.RemoveSalesOrderDetailCommandPosition);

                // The sales types switched on, the first being the default type of a new order.
                var salesTypes = Open<DefaultSalesTypeAdminDialogViewModel>("Types de vente");
                // Both flags are set in one invoke on the main looper before the selection is
                // validated.
                MainLooper.Invoke(() => { salesTypes.Items.Single(it => it.Code == "BAR").IsSelected = true; salesTypes.Items.Single(it => it.Code == "DIR").IsSelected = true; });
                TapButton("VALIDER");
                AppHost.WaitForTop<SettingsDialogViewModel>();
                // The stored value is comma-joined with no spaces. ASSalesTypeManager reads its
                // first entry as the default type.
                Assert.Equal("BAR,DIR", s.DefaultSalesTypeName);
                Assert.Equal("BAR", ASSalesTypeManager.GetDefaultSalesType().Name);

                var paymentTypes = Open<CustomPaymentTypeSelectionAdminDialogViewModel>("Types de paiement");
                MainLooper.Invoke(() => { paymentTypes.Items.Single(it => it.Code == "CB").IsSelected = true; paymentTypes.Items.Single(it => it.Code == "ESP").IsSelected = true; });
                TapButton("VALIDER");
                AppHost.WaitForTop<SettingsDialogViewModel>();
                Assert.Equal("CB,ESP", s.CustomPaymentTypes);

                // Shown again with the saved values.
                Assert.Equal("BAR", Open<DefaultSalesTypeAdminDialogViewModel>("Types de vente").Items.First().Code);
                // Validating again saves the same selection and brings back the settings list
                // before it closes.
                TapButton("VALIDER");
                AppHost.WaitForTop<SettingsDialogViewModel>();
                CloseSettings(home);
            }
            finally
            {
                // Runs on the main looper whether the test passed or failed, and writes the
                // snapshot back with a single tuple deconstruction.
                MainLooper.Invoke(() =>
                {
                    (s.KeyboardFontSize, s.SalesOrderKeyBoardHeight, s.IsTipVisible, s.ConfigTimeOutInH, s.OrderMode, s.AdjectiveMode,
                        s.ReceiptPrinterSelectionMode, s.SelectedPaymentService, s.BluetoothPrinterName, s.AddSalesOrderDetailCommandPosition,
                        s.RemoveSalesOrderDetailCommandPosition, s.DefaultSalesTypeName, s.CustomPaymentTypes, s.MasterMachineName) = saved;
                    // The two command positions are also written to the static SalesOrderButtons
                    // command objects, which hold their own Position values.
                    SalesOrderButtons.AddSalesOrderDetailCommand.Position = saved.AddSalesOrderDetailCommandPosition;
                    SalesOrderButtons.RemoveSalesOrderDetailCommand.Position = saved.RemoveSalesOrderDetailCommandPosition;
                });
            }
        }

        [Fact]
        public void AHomeButtonSwitchedOffNoLongerShowsOnTheHomePage()
        {
            var home = _host.Home();
            // A local function, so each check searches the page that is on top at that moment.
            Button order() => AppHost.All(AppHost.Top).OfType<Button>().Single(b => b.Text == "COMMANDER");
            // Precondition: the button shows before the test switches it off.
            Assert.True(order().IsVisible);
            try
            {
                OpenSettings(home);
                Open<UserActionSettingsDialogViewModel>("Écran d'accueil");
                Toggle("Commande");
                // Checked before leaving the dialog: the toggle alone stores the setting.
                Assert.False(Settings.IsOrderEnabled);
                Back();
                AppHost.WaitForTop<SettingsDialogViewModel>();
                CloseSettings(home);
                // Once the settings are closed, the home page hides the button that was switched
                // off.
                Assert.False(order().IsVisible);

                OpenSettings(home);
                Open<UserActionSettingsDialogViewModel>("Écran d'accueil");
                Toggle("Commande");
                Back();
                AppHost.WaitForTop<SettingsDialogViewModel>();
                CloseSettings(home);
                Assert.True(order().IsVisible);
            }
            finally
            {
                // Set back to true rather than to a snapshot, which matches the visible button
                // asserted at the start.
                MainLooper.Invoke(() => Settings.IsOrderEnabled = true);
            }
        }

        [Fact]
        public void WithConnectionByCodeAUserConnectsByTypingTheirCodeAndAnUnknownCodeIsRefused()
        {
            var home = _host.Home();
            try
            {
                OpenSettings(home);
                Open<UserConnectionSettingsDialogViewModel>("Connexion utilisateur");
                Toggle("Connexion par code");
                Back();
                AppHost.WaitForTop<SettingsDialogViewModel>();
                Assert.True(Settings.IsUserConnectionByCode);
                CloseSettings(home);

                // Clears the dialogs recorded so far, so LastAlert can only come from this
                // attempt.
                UserDialogs.ClearShown();
                AppHost.Tap(home.DisconnectCommand);
                // An unknown code raises an alert. The next TypeCode waits for an input dialog
                // again, which shows that the prompt came back.
                TypeCode("0000");
                AppHost.WaitFor(() => UserDialogs.LastAlert != null);
                Assert.Equal("Code inconnu", UserDialogs.LastAlert.Message);
                TypeCode("1234");
                AppHost.WaitFor(() => home.IsVisible && AppHost.Top.BindingContext == home);
                // The code is tied to this user, who becomes the current user.
                Assert.Equal("MARIE", ASUserManager.CurrentUser.Login);
            }
            finally
            {
                // Switched off again so later tests connect without a code.
                MainLooper.Invoke(() => Settings.IsUserConnectionByCode = false);
            }
            _host.Home();
        }

        [Fact]
        public void ProtectedSettingsOpenOnlyWithTheAdministratorCode()
        {
            var home = _host.Home();
            try
            {
                OpenSettings(home);
                Open<TechnicalSettingsDialogViewModel>("Technique");
                // Switching protection on takes effect for the next opening of the settings, once
                // they are closed.
                Toggle("Configuration protégée");
                Back();
                AppHost.WaitForTop<SettingsDialogViewModel>();
                CloseSettings(home);
                Assert.True(Settings.IsConfigProtected);

                // PAUL is a manager, not an administrator.
                UserDialogs.ClearShown();
                // With protection on, the customize command asks for a code instead of opening the
                // settings.
                AppHost.Tap(home.CustomizeCommand);
                TypeCode("9999");
                AppHost.WaitFor(() => UserDialogs.LastAlert != null);
                // A code that does not match the hour's administrator code is refused with an
                // alert.
                Assert.Equal("Code incorrect", UserDialogs.LastAlert.Message);
                // The settings did not open: the home view model is still on top.
                Assert.Same(home, AppHost.Top.BindingContext);

                AppHost.Tap(home.CustomizeCommand);
                // The hour's code opens the settings even though the connected user is not an
                // administrator.
                TypeCode(AdminCode);
                AppHost.WaitForTop<SettingsDialogViewModel>();
                CloseSettings(home);
            }
            finally
            {
                // Without this reset, every later test would be asked for a code when it opens the
                // settings.
                MainLooper.Invoke(() => Settings.IsConfigProtected = false);
            }
        }

        [Fact]
        public void TheWebApiConnectionSendsTheRequestsToTheWebApiAddressOfThePosId()
        {
            var s = Settings;
            // Only the five web API settings are snapshotted and restored.
            var saved = (s.UseWebApi, s.WebApiBaseAddress1, s.WebApiUser, s.WebApiPassword, s.WebApiPosId);
            var home = _host.Home();
            Controls.HeaderStateView header() => AppHost.All(AppHost.Top).OfType<Controls.HeaderStateView>().Single();
            // The status label is recognised by its "Api " or "Local " prefix; Single throws
            // unless exactly one label matches.
            Label status() => AppHost.All(AppHost.Top).OfType<Label>().Single(l => l.Text != null && (l.Text.StartsWith("Api ") || l.Text.StartsWith("Local ")));
            try
            {
                OpenSettings(home);
                Open<CarreWebApiConnectionDialogViewModel>("Connexion Web API");
                Toggle("Utiliser le Web API");
                // The address of the test server the host runs.
                Type("Adresse du serveur", _host.Server.BaseAddress);
                Type("Utilisateur", "mobile");
                Type("Mot de passe", "secret");
                Type("Identifiant du point de vente", "POS-ESSAI-1");
                Back();
                AppHost.WaitForTop<SettingsDialogViewModel>();
                // The endpoint is built as the base address, then "/api/v1/mobile/", then the
                // point of sale id.
                Assert.Equal(_host.Server.BaseAddress + "/api/v1/mobile/POS-ESSAI-1", s.CarrePOSEndpoint);
                CloseSettings(home);
                // Back on the home page, its header pings the server through the web api.
                AppHost.WaitFor(() => status().Text == "Api OK");
                // On success the header shows the server machine name given by the server's store.
                Assert.Equal(_host.Server.Store.ServerMachineName, header().Message);

                // Another site's pos id is not served.
                OpenSettings(home);
                Open<CarreWebApiConnectionDialogViewModel>("Connexion Web API");
                // Reopening shows the stored user, so only the id is retyped.
                Assert.Equal("mobile", After<Entry>("Utilisateur").Text);
                Type("Identifiant du point de vente", "POS-AUTRE");
                Back();
                AppHost.WaitForTop<SettingsDialogViewModel>();
                CloseSettings(home);
                AppHost.WaitFor(() => status().Text == "Api KO");
                // On failure the header message carries the server's error text naming the pos id
                // that was refused.
                Assert.Contains("unknown pos id POS-AUTRE", header().Message);
            }
            finally
            {
                MainLooper.Invoke(() =>
                {
                    (s.UseWebApi, s.WebApiBaseAddress1, s.WebApiUser, s.WebApiPassword, s.WebApiPosId) = saved;
                    // Called in the same invoke, after the saved values are written back, so the
                    // request provider refreshes with the restored settings.
                    ViewModelLocator.Resolve<IRequestProvider>().RefreshHttpClients();
                });
            }
        }

        [Fact]
        public void ReInitGoesBackToTheInitDialogWithTheTerminalAndItsServer()
        {
            var home = _host.Home();
            OpenSettings(home);
            // The button is on the settings list and opens the init dialog above it.
            TapButton("Réinitialiser le terminal");
            var init = AppHost.WaitForTop<InitDialogViewModel>();
            // The init dialog is filled in with the current server address.
            Assert.Equal(_host.Server.ServerAddress, init.CarrePOSIp.Value);
            // Compared without regard to case: the setting is a string, while the init dialog
            // holds the id as a value that is turned into a string here.
            Assert.Equal(Settings.PosMachineId, init.PosMachine.PosMachineId.ToString(), ignoreCase: true);
            AppHost.Tap(init.TestCommand);
            // OK is tapped only once the connection test has succeeded and the dialog is no longer
            // busy.
            AppHost.WaitFor(() => init.IsConnexionOK && !init.IsBusy);
            AppHost.Tap(init.OkCommand);
            // The settings close with the init dialog.
            AppHost.WaitFor(() => AppHost.Top.BindingContext == home);
            // Shown returns null: no settings dialog is left on the stack.
            Assert.Null(AppHost.Shown<SettingsDialogViewModel>());
        }

        [Fact]
        public void AboutShowsTheVersionAndTheTerminalAndItsSwitchesNeedTheAdministratorCode()
        {
            var s = Settings;
            var home = _host.Home();
            OpenSettings(home);
            TapButton("Réinitialiser le terminal");
            var init = AppHost.WaitForTop<InitDialogViewModel>();
            try
            {
                AppHost.Tap(init.AboutCommand);
                var about = AppHost.WaitForTop<AboutDialogViewModel>();
                // A label with formatted text gives the text of each of its spans, and any other
                // label gives its Text, so values shown inside a formatted line are matched as
                // whole strings.
                var texts = AppHost.All(AppHost.Top).OfType<Label>().SelectMany(l => l.FormattedText?.Spans.Select(sp => sp.Text) ?? new[] { l.Text }).ToList();
                Assert.Contains(Appx.Instance.AppName, texts);
                Assert.Contains(Appx.Instance.MobileVersion, texts);
                Assert.Contains(Appx.Instance.MobileCopyRight, texts);
                Assert.Contains(AppHost.All(AppHost.Top).OfType<Entry>(), e => e.Text == s.PosMachineId);
                // The licence stand-in refuses every key: no update licence beyond the refusal date.
                Assert.Contains(AppHost.All(AppHost.Top).OfType<Entry>(), e => !string.IsNullOrEmpty(e.Text) && e.Text == about.ExtendedLicenceEndDate);

                // Debug mode: a wrong code is refused, the code of the hour switches it.
                bool debugMode = Appx.Instance.DebugMode;
                UserDialogs.ClearShown();
                AppHost.Tap(about.ToDebugModeCommand);
                TypeCode("0000");
                AppHost.WaitFor(() => UserDialogs.LastAlert != null);
                Assert.Equal("Code incorrect", UserDialogs.LastAlert.Message);
                // The refused code leaves debug mode unchanged.
                Assert.Equal(debugMode, Appx.Instance.DebugMode);
                AppHost.Tap(about.ToDebugModeCommand);
                TypeCode(AdminCode);
                // The first valid code flips debug mode, and the second flips it back.
                AppHost.WaitFor(() => Appx.Instance.DebugMode != debugMode);
                AppHost.Tap(about.ToDebugModeCommand);
                TypeCode(AdminCode);
                AppHost.WaitFor(() => Appx.Instance.DebugMode == debugMode);

                // Device licence: the key typed is kept, to be read instead of the machine's.
                AppHost.Tap(about.ToDeviceLicenceCommand);
                // After the administrator code, a second input dialog asks for the key.
                TypeCode(AdminCode);
                var key = AppHost.WaitForTop<InputDialogViewModel>();
                MainLooper.Invoke(() => key.Value = "CLE-DE-TEST");
                AppHost.Tap(key.OkCommand);
                AppHost.WaitFor(() => s.IsDeviceLicence);
                Assert.Equal("CLE-DE-TEST", s.DeviceLicenceLey);
                AppHost.Tap(about.ToDeviceLicenceCommand);
                TypeCode(AdminCode);
                key = AppHost.WaitForTop<InputDialogViewModel>();
                // An empty key switches the device licence off.
                MainLooper.Invoke(() => key.Value = "");
                AppHost.Tap(key.OkCommand);
                AppHost.WaitFor(() => !s.IsDeviceLicence);

                // Closing the application asks first; "Non" keeps it running. ("Oui" finishes the
                // activity and ends the main loop the tests share: tried by hand only.)
                UserDialogs.Answer = d => false;
                AppHost.Tap(about.CloseApplicationCommand);
                AppHost.WaitFor(() => UserDialogs.LastConfirm != null);
                // The app keeps running after the confirmation is declined.
                Assert.False(_host.Activity.IsFinishing);

                // Closing the about dialog returns to the init dialog it was opened from.
                AppHost.Tap(about.CloseCommand);
                AppHost.WaitForTop<InitDialogViewModel>();
            }
            finally
            {
                UserDialogs.Answer = null;
                // Device licence settings are reset so later tests read the machine's own licence.
                MainLooper.Invoke(() => { s.IsDeviceLicence = false; s.DeviceLicenceLey = string.Empty; });
            }
            // OK on the init dialog closes it, together with the settings, and returns to the home
            // page.
            AppHost.Tap(init.OkCommand);
            AppHost.WaitFor(() => AppHost.Top.BindingContext == home);
        }
    }
}
