/*
 * Builds the sales-order page's layout in code as a six-row grid, with every control bound by path
 * to the page's BindingContext. From top to bottom, the rows hold a header for the parent order
 * line, a list of component items, an action bar, a value entry, a numeric keypad and a carousel
 * of product pages. The list's two-way SelectedSalesOrderItem binding is what the action buttons
 * pass as their command parameter. This ties each action to the current selection.
 */
using System.ComponentModel;

using Xamarin.Forms;

using Brimera.Objects;
using Brimera.CustomControls;

using JalvoVan.ViewModels;

namespace JalvoVan.Views
{
	[DesignTimeVisible(false)]
    public partial class SalesOrderSPSetView : ContentPage
    {
        public SalesOrderSPSetView ()
		{
			// The constructor's only work is building the control tree below.
			InitializeComponent ();
		}

		void InitializeComponent ()
		{
			_SalesOrderSPSetView = this;

			// Rows 1 and 5 are star-sized, so the item list and the product carousel split the
			// height left over by the four auto-sized rows equally.
			var root = new Grid ();
			root.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			root.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });
			root.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			root.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			root.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			root.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });

			// Header: parent line with quantity and name
			var header = new StackLayout { Orientation = StackOrientation.Horizontal };

			var toggleMaxButton = new Button { Text = "..." };
			toggleMaxButton.SetBinding (Button.CommandProperty, "ToggleMaxVisibilityCommand");
			header.Children.Add (toggleMaxButton);

			var qtyButton = new Button ();
			// The quantity is shown as button text, so tapping the displayed quantity runs
			// SetQtyCommand.
			qtyButton.SetBinding (Button.TextProperty, "Data.ParentSalesOrderDetail.Qty");
			qtyButton.SetBinding (Button.CommandProperty, "SetQtyCommand");
			header.Children.Add (qtyButton);

			var nameLabel = new Label { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
			nameLabel.SetBinding (Label.TextProperty, "Data.ParentSalesOrderDetail.Name");
			header.Children.Add (nameLabel);

			var okButton = new Button { Text = "OK" };
			okButton.SetBinding (Button.CommandProperty, "OkCommand");
			header.Children.Add (okButton);

			root.Children.Add (header, 0, 0);

			// Component items
			var itemsList = new ListView ();
			itemsList.SetBinding (ListView.ItemsSourceProperty, "SalesOrderItems");
			// The binding is two-way, so a tap in the list writes SelectedSalesOrderItem back to
			// the view model and the action buttons below read it.
			itemsList.SetBinding (ListView.SelectedItemProperty, "SelectedSalesOrderItem", BindingMode.TwoWay);
			root.Children.Add (itemsList, 0, 1);

			// Item actions
			var actions = new StackLayout { Orientation = StackOrientation.Horizontal };

			var addButton = new Button { Text = "+" };
			addButton.SetBinding (Button.CommandProperty, "AddSalesOrderDetailCommand");
			// When nothing is selected, this parameter is whatever SelectedSalesOrderItem holds
			// then, possibly null.
			addButton.SetBinding (Button.CommandParameterProperty, "SelectedSalesOrderItem");
			actions.Children.Add (addButton);

			var removeButton = new Button { Text = "-" };
			removeButton.SetBinding (Button.CommandProperty, "RemoveSalesOrderDetailCommand");
			removeButton.SetBinding (Button.CommandParameterProperty, "SelectedSalesOrderItem");
			actions.Children.Add (removeButton);

			var adjectivesButton = new Button { Text = "..." };
			adjectivesButton.SetBinding (Button.CommandProperty, "EditAdjectivesCommand");
			adjectivesButton.SetBinding (Button.CommandParameterProperty, "SelectedSalesOrderItem");
			actions.Children.Add (adjectivesButton);

			var previousLevelButton = new Button { Text = "<" };
			// The level-navigation buttons are shown only while IsMaxVisibility is true.
			previousLevelButton.SetBinding (VisualElement.IsVisibleProperty, "IsMaxVisibility");
			previousLevelButton.SetBinding (Button.CommandProperty, "MoveToPreviousLevelCommand");
			previousLevelButton.SetBinding (Button.CommandParameterProperty, "SelectedSalesOrderItem");
			actions.Children.Add (previousLevelButton);

			var nextLevelButton = new Button { Text = ">" };
			nextLevelButton.SetBinding (VisualElement.IsVisibleProperty, "IsMaxVisibility");
			nextLevelButton.SetBinding (Button.CommandProperty, "MoveToNextLevelCommand");
			nextLevelButton.SetBinding (Button.CommandParameterProperty, "SelectedSalesOrderItem");
			actions.Children.Add (nextLevelButton);

			root.Children.Add (actions, 0, 2);

			// Value entry with numeric keypad
			var valueRow = new StackLayout { Orientation = StackOrientation.Horizontal };

			var numPanButton = new Button { Text = "123" };
			numPanButton.SetBinding (Button.CommandProperty, "ToggleShowNumPan");
			valueRow.Children.Add (numPanButton);

			var valueEntry = new Entry { HorizontalOptions = LayoutOptions.FillAndExpand };
			// The binding is two-way, so typed text and view-model changes to Value both update
			// the entry.
			valueEntry.SetBinding (Entry.TextProperty, "Value", BindingMode.TwoWay);
			valueRow.Children.Add (valueEntry);

			root.Children.Add (valueRow, 0, 3);

			var numPad = new Grid ();
			// The whole keypad row is hidden while IsNumPanVisible is false.
			numPad.SetBinding (VisualElement.IsVisibleProperty, "IsNumPanVisible");
			// Keys are listed row by row in phone-keypad order, and the tenth key, "0", is placed
			// separately below.
			string[] keys = { "7", "8", "9", "4", "5", "6", "1", "2", "3", "0" };
			for (int i = 0; i < keys.Length; i++)
			{
				// Each key sends its own digit string as the parameter to the shared CharCommand.
				var key = new Button { Text = keys[i], CommandParameter = keys[i] };
				key.SetBinding (Button.CommandProperty, "CharCommand");
				// Column is i % 3 and row is i / 3, so "5" (i = 4) lands at column 1, row 1. The
				// override puts "0" (i = 9) at column 1 of row 3, centred under "8", instead of
				// column 0.
				numPad.Children.Add (key, i == 9 ? 1 : i % 3, i / 3);
			}
			root.Children.Add (numPad, 0, 4);

			// Product pages
			var productPages = new CarouselView ();
			productPages.SetBinding (ItemsView.ItemsSourceProperty, "ProductPages");
			// The binding is two-way, so swiping the carousel updates CurrentProductPage, and
			// setting it in the view model moves the carousel.
			productPages.SetBinding (CarouselView.CurrentItemProperty, "CurrentProductPage", BindingMode.TwoWay);
			root.Children.Add (productPages, 0, 5);

			Content = root;
		}
	}
}
