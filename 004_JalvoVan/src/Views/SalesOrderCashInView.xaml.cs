/*
 * Builds the row template for a list of sales-order payments. Each row shows a payment's Type,
 * TotalValue and TipValue in three equal columns. A Delete context action sends the row's item to
 * DeleteSalesOrderPaymentCommand, read from the BindingContext of _SalesOrderCashInView. Whether
 * the tip label shows is decided by a DecimalToBoolConverter resource.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;
using System.Net.Http;
using Xamarin.Essentials;

using Brimera.Objects;

namespace JalvoVan.Views
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	[DesignTimeVisible (false)]
	public partial class SalesOrderCashInView : ContentPage
	{
		private DataTemplate CreatePaymentTemplate ()
		{
			// The factory runs once for each cell the list creates, so every row gets its own menu
			// item, grid and converter lookup.
			return new DataTemplate (() =>
			{
				var cell = new ViewCell ();

				var deleteItem = new MenuItem
				{
					Text = "Delete",
					IsDestructive = true,
					IconImageSource = (ImageSource)new ImageSourceConverter ().ConvertFromInvariantString ("ic_delete_white_36dp")
				};
				// Binding to "." passes the row's own bound item, so the command knows which
				// payment to delete.
				deleteItem.SetBinding (MenuItem.CommandParameterProperty, new Binding ("."));
				// The cell's BindingContext is the payment, so the command path is resolved
				// against _SalesOrderCashInView instead.
				deleteItem.SetBinding (MenuItem.CommandProperty, new Binding ("BindingContext.DeleteSalesOrderPaymentCommand", source: _SalesOrderCashInView));
				cell.ContextActions.Add (deleteItem);

				var grid = new Grid { Padding = new Thickness (0, 0, 0, 0) };
				// Three star columns split the row width into equal thirds.
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });

				var typeLabel = new Label
				{
					HorizontalTextAlignment = TextAlignment.Start,
					Margin = new Thickness (20, 4, 0, 4),
					LineBreakMode = LineBreakMode.CharacterWrap,
					VerticalTextAlignment = TextAlignment.Center
				};
				typeLabel.SetBinding (Label.TextProperty, "Type");
				Grid.SetColumn (typeLabel, 0);
				grid.Children.Add (typeLabel);

				var totalLabel = new Label
				{
					HorizontalTextAlignment = TextAlignment.End,
					Margin = new Thickness (4, 4, 20, 0),
					LineBreakMode = LineBreakMode.CharacterWrap,
					VerticalTextAlignment = TextAlignment.Center
				};
				// The format keeps two decimals, for example 12.5 shows as "12.50".
				totalLabel.SetBinding (Label.TextProperty, "TotalValue", stringFormat: "{0:0.00}");
				Grid.SetColumn (totalLabel, 1);
				grid.Children.Add (totalLabel);

				// The page's resources are checked first, and the application-wide dictionary is
				// used only when the key is absent there.
				var tipConverter = (IValueConverter)(Resources.TryGetValue ("DecimalToBoolConverter", out var resource)
					? resource
					: Application.Current.Resources["DecimalToBoolConverter"]);

				var tipLabel = new Label
				{
					HorizontalTextAlignment = TextAlignment.End,
					Margin = new Thickness (4, 4, 20, 0),
					LineBreakMode = LineBreakMode.CharacterWrap,
					VerticalTextAlignment = TextAlignment.Center
				};
				tipLabel.SetBinding (Label.TextProperty, "TipValue", stringFormat: "Tips {0:0.00}");
				// The converter maps TipValue to the label's visibility.
				tipLabel.SetBinding (VisualElement.IsVisibleProperty, "TipValue", converter: tipConverter);
				Grid.SetColumn (tipLabel, 2);
				grid.Children.Add (tipLabel);

				cell.View = grid;
				return cell;
			});
		}
	}
}
