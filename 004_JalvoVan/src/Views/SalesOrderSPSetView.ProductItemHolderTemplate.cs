/*
 * Builds in code the cell for each row of the page's product list. Each row is a 40-unit grid with
 * the product name in a stretching first column and the unit price in a fixed 80-unit second
 * column. A stock label's text colour and background come from converters that FindResource looks
 * up by key, checking page resources before application ones.
 */
using Xamarin.Forms;

namespace JalvoVan.Views
{
	public partial class SalesOrderSPSetView : ContentPage
	{
		/// <summary>
		/// Row of the products list of the current page.
		/// </summary>
		private object LoadProductItemHolderTemplate()
		{
			var grid = new Grid
			{
				Padding = new Thickness(0, 0, 0, 0),
				HeightRequest = 40
			};
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });

			var nameLabel = new Label
			{
				HorizontalTextAlignment = TextAlignment.Start,
				Margin = new Thickness(4),
				LineBreakMode = LineBreakMode.CharacterWrap,
				VerticalTextAlignment = TextAlignment.Center
			};
			nameLabel.SetBinding(Label.TextProperty, "Name");
			Grid.SetColumn(nameLabel, 0);
			grid.Children.Add(nameLabel);

			var stockLabel = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.End,
				Padding = new Thickness(2, 2, 2, 2),
				VerticalTextAlignment = TextAlignment.Center
			};
			stockLabel.SetBinding(Label.TextProperty, "TopLeft");
			// If neither dictionary holds the key, FindResource returns null and the binding gets
			// no converter.
			stockLabel.SetBinding(Label.TextColorProperty, new Binding("ForeColor", converter: (IValueConverter)FindResource("StringToForeColorConverter")));
			stockLabel.SetBinding(VisualElement.BackgroundColorProperty, new Binding("StockLevel", converter: (IValueConverter)FindResource("StockLevelToColorConverter")));
			// No column is set, so this label shares column 0 with the name, aligned to that
			// column's right end.
			grid.Children.Add(stockLabel);

			var priceLabel = new Label
			{
				HorizontalTextAlignment = TextAlignment.End,
				Margin = new Thickness(4),
				LineBreakMode = LineBreakMode.CharacterWrap,
				VerticalTextAlignment = TextAlignment.Center
			};
			// Positive prices get a sign and two decimals (12.5 shows "+12.50"), negatives show as
			// "-0.00", and zero matches the "#" section, which prints nothing.
			priceLabel.SetBinding(Label.TextProperty, new Binding("UnitPrice", stringFormat: "{0:+0.00;-0.00;#}"));
			Grid.SetColumn(priceLabel, 1);
			grid.Children.Add(priceLabel);

			var cell = new ViewCell
			{
				View = grid
			};
			return cell;
		}

		private object FindResource(string key)
		{
			// The page's resources win; application resources are only a fallback, and null
			// comes back when neither has the key.
			if (Resources != null && Resources.TryGetValue(key, out object value))
			{
				return value;
			}
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out object appValue))
			{
				return appValue;
			}
			return null;
		}
	}
}
