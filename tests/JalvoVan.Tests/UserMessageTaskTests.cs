/*
 * Covers the user switch on disconnect, messages and notifications, and the background task queue,
 * by driving the home page and its dialogs on the app shared by the "app" collection. Orders and
 * messages are seeded into the test server's store under its Sync lock and read back the same way.
 * Notifications and alarms are read from the Android system services, whose Posted and Scheduled
 * records are counted before each action so that only new entries are examined. Tests that change
 * settings or wait on the queue restore the settings in finally blocks and wait for the queue to
 * drain, so that no task carries over into later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Acr.UserDialogs;
using Brimera.Objects;
using Brimera.Services;
using JalvoVan.Models;
using JalvoVan.Services;
using JalvoVan.Services.Settings;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using JalvoVan.ViewModels.Dialogs;
using JalvoVan.Views.Orders;
using Xamarin.Forms;
using Xunit;
using static JalvoVan.Tests.AppHost;
using MainLooper = Android.App.MainLooper;

namespace JalvoVan.Tests
{
    /// <summary>
    /// Users (Quitter, password, code), messages and notifications, background tasks.
    /// </summary>
    [Collection("app")]
    public class UserMessageTaskTests
    {
        readonly AppHost _host;
        public UserMessageTaskTests(AppHost host) { _host = host; }

        static ISettingsService Settings => ViewModelLocator.Resolve<ISettingsService>();

        /// <summary>
        /// Tests count Posted before an action and look only at the entries past that count.
        /// </summary>
        static Android.App.NotificationManager Notifications =>
            (Android.App.NotificationManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.NotificationService);

        /// <summary>
        /// Yields label texts depth-first, each label before its children, through the logical
        /// children of every element.
        /// </summary>
        static IEnumerable<string> Texts(Element element)
        {
            if (element is Label label) yield return label.Text;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var text in Texts(child)) yield return text;
        }

        [Fact]
        public void QuitThenAWrongPasswordIsRefusedAndTheRightOneConnects()
        {
            var home = _host.Home();
            // Declines the disconnect confirmation, so the user stays connected. The answer is
            // reset right away so later dialogs are not answered automatically.
            UserDialogs.Answer = d => false;
            AppHost.Tap(home.DisconnectCommand);
            UserDialogs.Answer = null;
            Assert.Equal("Se déconnecter ?", UserDialogs.LastConfirm.Message);
            Assert.Equal("PAUL", ASUserManager.CurrentUser.Login);

            AppHost.Tap(home.DisconnectCommand);
            // After the second tap the user is already disconnected when the choice of user
            // appears.
            Assert.Null(ASUserManager.CurrentUser);
            var choice = AppHost.WaitForTop<ChoiceDialogViewModel>();
            AppHost.Tap(choice.ChoiceSelectedCommand, choice.Choices.Single(c => c.Name == "MARIE"));
            Type(AppHost.WaitForTop<InputDialogViewModel>(), "5678");
            // A wrong password leaves no user connected, and the choice of user comes back.
            Assert.Equal("Mot de passe incorrect", UserDialogs.LastAlert.Message);
            Assert.Null(ASUserManager.CurrentUser);

            choice = AppHost.WaitForTop<ChoiceDialogViewModel>();
            AppHost.Tap(choice.ChoiceSelectedCommand, choice.Choices.Single(c => c.Name == "MARIE"));
            Type(AppHost.WaitForTop<InputDialogViewModel>(), "1234");
            AppHost.WaitFor(() => home.IsVisible && AppHost.Top.BindingContext == home);
            Assert.Equal("MARIE", ASUserManager.CurrentUser.Login);
            Assert.Contains("MARIE", Texts(AppHost.Top));
            // The chosen login is also stored in the settings.
            Assert.Equal("MARIE", Settings.LastSelectedUserLogin);
            _host.Home();
        }

        /// <summary>An order another terminal opened on the server.</summary>
        SalesOrder ServerOrder(string name)
        {
            // A new Guid for each call, so orders seeded by different tests never share an id.
            var order = new SalesOrder { SalesOrderId = Guid.NewGuid(), Name = name, SalesTypeCode = "DIR", SalesTypeName = "DIR" };
            lock (_host.Server.Store.Sync) _host.Server.Store.NewSalesOrder(order);
            return order;
        }

        /// <summary>
        /// The print-note workflow from the step after its licence check (the licence stand-in refuses
        /// every key): the pending orders dialog, listing the order.
        /// </summary>
        PendingSalesOrdersDialogViewModel PrintNoteBehindTheCheck(UserActionViewModel home, SalesOrder order, Action<bool> callback)
        {
            // Looked up as a private instance method, so GetMethod returns null and the call fails
            // if that method is not present. It is invoked on a fresh _PrintNoteViewModel built on
            // the home view model, on the main looper.
            MainLooper.Invoke(() => typeof(_PrintNoteViewModel).GetMethod("DefineSalesOrderLocationItem", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new _PrintNoteViewModel(home), new object[] { callback }));
            var pending = AppHost.WaitForTop<PendingSalesOrdersDialogViewModel>();
            // Waits until the list has loaded the order seeded on the server.
            AppHost.WaitFor(() => pending.FilteredItems.Any(o => o.SalesOrderId == order.SalesOrderId));
            return pending;
        }

        /// <summary>A row tapped in the list: selected, which answers OK (ItemSelected).</summary>
        static void TapOrder(PendingSalesOrdersDialogViewModel pending, SalesOrder order)
        {
            // The row is selected on the main looper, and the looper is then drained so the
            // selection's effects are complete when the caller asserts.
            MainLooper.Invoke(() => pending.SelectedSalesOrder = pending.FilteredItems.Single(o => o.SalesOrderId == order.SalesOrderId));
            MainLooper.RunUntilIdle();
        }

        Message[] MessagesFor(string machine)
        {
            lock (_host.Server.Store.Sync) return _host.Server.Store.GetNewMessages(machine);
        }

        [Fact]
        public void PrintNoteInBackgroundPostsAPrintNoteMessageForTheServer()
        {
            var home = _host.Home();
            // Waits up to 30 for an empty queue, so tasks left by earlier tests do not change the
            // counts.
            AppHost.WaitFor(() => BGTaskManager.Instance.PendingCount == 0, 30);
            AppHost.Tap(home.PrintNoteCommand);
            // Through the button, the workflow stops at the licence check.
            Assert.Equal("Licence invalide", UserDialogs.LastAlert.Message);

            var order = ServerOrder("T41");
            // Switched off so that the print note goes through the background queue, which the
            // test then waits to drain; it is set back to true in the finally block.
            Settings.UseDirectSyncMode = false;
            try
            {
                bool? result = null;
                TapOrder(PrintNoteBehindTheCheck(home, order, ok => result = ok), order);
                Assert.True(result);
                Assert.Equal("L'impression de la note est envoyée pour " + order.DisplayName, UserDialogs.LastToast.Message);
                AppHost.WaitFor(() => BGTaskManager.Instance.PendingCount == 0);
            }
            finally
            {
                Settings.UseDirectSyncMode = true;
            }

            // Exactly one message for that machine matches both the action and the order id in its
            // content.
            var message = Assert.Single(MessagesFor("CAISSE-2"), m => m.Action == "PrintNoteAdvanced" && m.Content.Contains(order.SalesOrderId.ToString()));
            Assert.Equal(ASPosMachineManager.GetCurrentPosMachineName(), message.SourcePosMachine);
            Assert.Equal("PAUL", message.SourceUserLogin);
            Assert.Equal("OnlyOnce", message.Type);
            // The content deserializes back to the same order.
            Assert.Equal(order.SalesOrderId, PrintNoteAdvancedContent.Deserialize(message.Content).SalesOrderId);
            AppHost.WaitFor(() => home.IsVisible && AppHost.Top.BindingContext == home);
        }

        [Fact]
        public void ClaimAsksTheMasterTerminalForTheNextCourseOfThePickedOrder()
        {
            var home = _host.Home();
            var order = ServerOrder("T43");
            Button claim = All(AppHost.Top).OfType<Button>().Single(b => b.Text == "RECLAMER SUITE");
            // The claim is addressed to this master terminal, and the setting is cleared
            // afterwards.
            Settings.MasterMachineName = "CAISSE1";
            try
            {
                // Cancelling the pick sends nothing.
                AppHost.Tap(claim.Command);
                AppHost.Tap(AppHost.WaitForTop<PendingSalesOrdersDialogViewModel>().CancelCommand);
                AppHost.WaitFor(() => AppHost.Top.BindingContext == home);
                // A cancelled pick posts no message for that order.
                Assert.DoesNotContain(MessagesFor("CAISSE1"), m => m.Content.Contains(order.SalesOrderId.ToString()));

                UserDialogs.ClearShown();
                AppHost.Tap(claim.Command);
                var pending = AppHost.WaitForTop<PendingSalesOrdersDialogViewModel>();
                AppHost.WaitFor(() => pending.FilteredItems.Any(o => o.SalesOrderId == order.SalesOrderId));
                TapOrder(pending, order);
                // Waits for both the toast and the return to the home page.
                AppHost.WaitFor(() => UserDialogs.LastToast != null && AppHost.Top.BindingContext == home);
                Assert.Equal("Suite réclamée pour " + order.DisplayName, UserDialogs.LastToast.Message);
            }
            finally
            {
                Settings.MasterMachineName = string.Empty;
            }
            var message = Assert.Single(MessagesFor("CAISSE1"), m => m.Action == "SendToPreparation" && m.Content.Contains(order.SalesOrderId.ToString()));
            Assert.Equal("CAISSE1", message.TargetPosMachine);
            var content = SendToPreparationContent.Deserialize(message.Content);
            Assert.Null(content.LevelToSend);
            Assert.Equal(ESendStatus.Requested, content.TargetSendStatus);
            // The claim carries the login of the user who made it.
            Assert.Equal("PAUL", content.UserLogin);
        }

        [Fact]
        public void NewMessageForThisTerminalIsNotifiedAndItsTapShowsOnTheOrderPage()
        {
            var home = _host.Home();
            string machine = ASPosMachineManager.GetCurrentPosMachineName();
            // The count before the messages are posted; only notifications past it are checked.
            int before = Notifications.Posted.Count;
            lock (_host.Server.Store.Sync)
                _host.Server.Store.PostMessage(new Message { Action = "SimpleMessage", Content = "Table 12 prête", Type = "OnlyOnce", SourcePosMachine = "CUISINE", TargetPosMachine = machine });
            lock (_host.Server.Store.Sync)
                _host.Server.Store.PostMessage(new Message { Action = "SimpleMessage", Content = "Pour une autre", Type = "OnlyOnce", SourcePosMachine = "CUISINE", TargetPosMachine = "CAISSE-2" });

            // What the header's timer does every 25 s while the home page shows.
            var header = AppHost.Top.FindByName<Controls.HeaderStateView>("HeaderStateView");
            MainLooper.Invoke(() => header.RefreshInfos(true));
            AppHost.WaitFor(() => Notifications.Posted.Count > before);
            // A second refresh checks that the same message is not notified twice: Single below
            // requires exactly one new notification.
            MainLooper.Invoke(() => header.RefreshInfos(true));
            MainLooper.RunUntilIdle();
            var notification = Assert.Single(Notifications.Posted.Skip(before)).Value;
            Assert.Equal("Table 12 prête", notification.ContentText);

            UserDialogs.ClearShown();
            // Sending the content intent stands for tapping the notification.
            notification.ContentIntent.Send();
            AppHost.WaitFor(() => UserDialogs.LastToast != null);
            Assert.Equal("Table 12 prête", UserDialogs.LastToast.Message);
            // The message is shown as a toast while the home page stays on top.
            Assert.Same(home, AppHost.Top.BindingContext);
        }

        [Fact]
        public void ScheduledNotificationFiresAtItsTimeAndItsTapShowsOnTheOrderPage()
        {
            _host.Home();
            var alarms = (Android.App.AlarmManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.AlarmService);
            // Counts of alarms and notifications before the call; the entries past them belong to
            // this test.
            int scheduled = alarms.Scheduled.Count, posted = Notifications.Posted.Count;
            var at = DateTime.Now.AddSeconds(1);

            DependencyService.Get<INotificationManager>().SendNotification("Rappel", "Dessert table 5", at);
            var alarm = alarms.Scheduled.Skip(scheduled).Single();
            // The alarm is set for the local time given, converted with the local offset to Unix
            // milliseconds.
            Assert.Equal(new DateTimeOffset(at).ToUnixTimeMilliseconds(), alarm.triggerAtMillis);
            // Scheduling alone posts nothing.
            Assert.Equal(posted, Notifications.Posted.Count);

            AppHost.WaitFor(() => Notifications.Posted.Count > posted);
            // The notification is posted no earlier than its trigger time.
            Assert.True(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() >= alarm.triggerAtMillis);
            var notification = Notifications.Posted.Skip(posted).Single().Value;
            Assert.Equal("Rappel", notification.ContentTitle);

            UserDialogs.ClearShown();
            notification.ContentIntent.Send();
            AppHost.WaitFor(() => UserDialogs.LastToast != null);
            Assert.Equal("Dessert table 5", UserDialogs.LastToast.Message);
        }

        [Fact]
        public void TasksQueuedWhileTheServerIsDownSurviveARestartAndRunOnceItAnswers()
        {
            var home = _host.Home();
            AppHost.WaitFor(() => BGTaskManager.Instance.PendingCount == 0, 30);
            var order = ServerOrder("T42");
            // Saved so the working server address can be put back in the finally block.
            string address = Settings.CarrePOSIp;
            Settings.UseDirectSyncMode = false;
            try
            {
                var pending = PrintNoteBehindTheCheck(home, order, ok => { });
                // The server stops answering (nothing listens at that port).
                Settings.CarrePOSIp = "127.0.0.1:1";
                // With the server unreachable, picking the order queues a task that cannot
                // complete.
                TapOrder(pending, order);

                UserDialogs.ClearShown();
                AppHost.Tap(home.ManagePendingBGTaskCommand);
                // Tapping the pending task button refreshes the count and shows the queue's state
                // in an alert.
                Assert.Equal(1, home.PendingBGTaskCount);
                Assert.StartsWith("1 tâche(s) en cours", UserDialogs.LastAlert.Message);

                // A restart of the app reads the queue back from where it keeps it.
                Assert.Equal(1, new BGTaskManager().PendingCount);
                // Nothing has reached the server while it was unreachable.
                Assert.DoesNotContain(MessagesFor("CAISSE-3"), m => m.Content.Contains(order.SalesOrderId.ToString()));
            }
            finally
            {
                Settings.CarrePOSIp = address;
                Settings.UseDirectSyncMode = true;
            }

            // The home page's count follows the queue, with no tap.
            AppHost.WaitFor(() => home.PendingBGTaskCount == 0);
            Assert.Single(MessagesFor("CAISSE-3"), m => m.Action == "PrintNoteAdvanced" && m.Content.Contains(order.SalesOrderId.ToString()));
            // The queue that is kept is empty as well.
            Assert.Equal(0, new BGTaskManager().PendingCount);
        }

        /// <summary>A task the server never accepts.</summary>
        class RefusedTask : BGTask
        {
            public override string Name => "Tâche refusée";
            /// <summary>
            /// Completes with false every time it runs, so every try fails.
            /// </summary>
            public override System.Threading.Tasks.Task<bool> RunAsync() => System.Threading.Tasks.Task.FromResult(false);
        }

        [Fact]
        public void ATaskDroppedAfterItsTriesLeavesItsErrorUntilATaskIsDone()
        {
            var home = _host.Home();
            AppHost.WaitFor(() => BGTaskManager.Instance.PendingCount == 0, 30);
            BGTaskManager.Instance.AddTask(new RefusedTask());
            // The failing task is dropped after its tries, so the pending count returns to zero.
            AppHost.WaitFor(() => BGTaskManager.Instance.PendingCount == 0, 30);
            UserDialogs.ClearShown();
            AppHost.Tap(home.ManagePendingBGTaskCommand);
            // The alert gives the count, then on the next line the last error: the task's name
            // followed by "échec".
            Assert.Equal("0 tâche(s) en cours\nDernière erreur : Tâche refusée : échec", UserDialogs.LastAlert.Message);

            // A task that succeeds clears the last error.
            BGTaskManager.Instance.AddTask(new BGTask_PrintNoteOrder(ServerOrder("T44"), null, null));
            AppHost.WaitFor(() => BGTaskManager.Instance.PendingCount == 0);
            Assert.Null(BGTaskManager.Instance.LastError);
        }
    }
}
