using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
	[DesignTimeVisible(false)]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SalesOrderMainView : ContentPage
	{
		/// <summary>
		/// Builds the cell for one order-detail row; each call of the template factory makes a
		/// fresh MenuItem, ViewCell and Grid, so no view is shared between rows.
		/// </summary>
		private DataTemplate CreateSalesOrderDetailTemplate()
		{
			return new DataTemplate(() =>
			{
				var deleteItem = new MenuItem();
				// "." passes the row's own item as the parameter, so the command receives the line
				// being deleted.
				deleteItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
				deleteItem.SetBinding(MenuItem.CommandProperty,
					new Binding("BindingContext.DeleteSalesOrderDetailCommand", source: this.FindByName<Element>("_SalesOrderView")));
				deleteItem.Text = "Delete";
				deleteItem.IsDestructive = true;
				deleteItem.IconImageSource = "ic_delete_white_36dp";

				var cell = new ViewCell();
				cell.ContextActions.Add(deleteItem);

				var grid = new Grid
				{
					Padding = new Thickness(0, 0, 2, 0),
					ColumnSpacing = 0
				};
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(52) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16) });

				var levelLabel = new Label
				{
					HorizontalOptions = LayoutOptions.Fill,
					BackgroundColor = Color.LightGray,
					Margin = new Thickness(2, 2, 0, 2)
				};
				Grid.SetColumn(levelLabel, 0);
				// Spanning all four columns makes the grey band cover the full row width.
				Grid.SetColumnSpan(levelLabel, 4);
				levelLabel.SetBinding(Label.TextProperty,
					new Binding("SalesOrderDetailLevel.Level", converter: (IValueConverter)FindStaticResource("LevelToLevelNameConverter")));
				levelLabel.LineBreakMode = LineBreakMode.TailTruncation;
				levelLabel.HorizontalTextAlignment = TextAlignment.Center;
				grid.Children.Add(levelLabel);

				cell.View = grid;
				return cell;
			});
		}

		/// <summary>
		/// Page resources take precedence over application resources; a missing key throws rather
		/// than returning null.
		/// </summary>
		private object FindStaticResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			throw new InvalidOperationException($"StaticResource not found for key {key}");
		}
	}
}
