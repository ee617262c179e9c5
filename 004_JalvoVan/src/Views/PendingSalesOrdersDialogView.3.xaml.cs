/*
 * Shows the sales orders returned by POS.LFTSalesOrders in a page, rebuilds that list whenever the
 * search text changes, and passes the index of a selected row on to p_OnSelected. The static lso
 * field holds the current list and serves as both the BindingContext and the ItemsSource. The
 * constructor fills it first, and each text change replaces it. When a filter leaves no orders, or
 * on opening no order has any of the fields the constructor checks, POP is called instead of
 * showing the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Acr.UserDialogs;
using Brimera.ApplicationObjects;
using Brimera.Objects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views {
	[DesignTimeVisible(false)]
	public partial class PendingSalesOrdersDialogView : ContentPage {
		/// <summary>
		/// Because the field is static, every instance of the page shares this one list.
		/// </summary>
		static List<SalesOrder> lso;
		public PendingSalesOrdersDialogView () {
			InitializeComponent ();
			BindingContext = lso = POS.LFTSalesOrders ();
            // When the setting reads true, the list is shown as loaded. Otherwise POP runs if no
            // order has a last requested level, a non-empty customer login, an edit machine name,
            // or a group other than this terminal's name. For example, orders that all have a null
            // level, an empty login, no machine and the terminal's own name as group give a count
            // of 0.
            if (POS.TerminalSettings.__ApplicationShowPendingSalesOrdersHaveEverything.ReadObject () ? false : lso.Count (e => e.LastRequesteLevel != null || e.CustomerLoginInformation != string.Empty || e.EditPosMachineName != null || e.Group != PASManager.PASData.TerminalName) == 0) POP ();
            else _View.ItemsSource = lso;
		}
		async void Filter_PendingSalesOrders (object s, TextChangedEventArgs args) {
			var b = args;
			// Returns early on events where the text did not actually change.
			if (b.NewTextValue == b.OldTextValue) return;
			using (AnimatingArea (false)) {
				Thread.Sleep (100);
				var c = Email.Text.ToUpper ();
				// An empty term reloads every order. Otherwise an order matches when the term
				// appears in any of the listed fields, including the creator's full name, found by
				// access code, and the workstation name of the editing terminal. Most fields are
				// upper-cased before they are compared with the upper-cased term.
				lso = c == string.Empty ? POS.LFTSalesOrders () : POS.LFTSalesOrders (a => {
					return a.CustomerLoginInformation.ToUpper ().IndexOf (c) != -1 ||
                        (a.CreateUserLogin != null ? a.CreateUserLogin.ToUpper ().IndexOf (c) : a.CreateUserPersonnelName.ToUpper ().IndexOf (c)) != -1 ||
                        (a.GuestCount?.ToString () ?? string.Empty).IndexOf (c) != -1 ||
                        a.LastRequesteLevelToString.IndexOf (c) != -1 ||
                        a.CreateDate.ToString ().ToUpper ().IndexOf (c) != -1 ||
                        (a.CreateUserLogin != null ? POS.Personnels.FirstOrDefault (e => e.AccessCode == $"{a.CreateUserLogin}")?.FullName.ToUpper () : null)?.IndexOf (c) >= 0 ||
                        (a.EditPosMachineName != null ? POS.PosTerminalByComputerName (a.EditPosMachineName)?.WorkStationName.ToUpper () : null)?.IndexOf (c) >= 0 ||
                        a.Group?.IndexOf (c) >= 0 ||
                        (a.EditPosMachineName != null && a.EditPosMachineName.ToUpper ().IndexOf (c) != -1);
				});
				BindingContext = lso;
				_View.ItemsSource = lso;
                Loading.IsVisible = _View.IsVisible = false;
				// An empty result calls POP; otherwise _View.Navigate runs.
				if (lso.Count == 0) POP ();
				else _View.Navigate ();
			}
		}
		void OnSelected (object s, SelectedItemChangedEventArgs e) {
			p_OnSelected (e.ItemIndex);
		}
	}
}
