using System.ComponentModel;
using Xamarin.Forms;

namespace JalvoVan.Views
{
	[DesignTimeVisible(false)]
	public partial class SalesOrderMainView : ContentPage
	{
		private readonly DataTemplate _salesOrderSpecialOfferTemplate;

		private readonly DataTemplate _productPageTemplate;

		/// <summary>
		/// Templates are built once here.
		/// </summary>
		public SalesOrderMainView()
		{
			InitializeComponent();

			// DataTemplates
			_salesOrderSpecialOfferTemplate = new DataTemplate(() => {
				// Declare controls
				Grid layout = new Grid { ColumnSpacing = 0, Padding = new Thickness(0, 0, 2, 0) };
				// Fixed widths 52, *, 80 and 16 line rows up with the list columns; the 80 column
				// matches the order-number header width.
				layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(52) });
				layout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
				layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16) });

				// Despite its name, this label shows the offer name, indented 36 past the 52
				// column.
				Label qty = new Label
				{
					Margin = new Thickness(36, 0, 0, 0),
					LineBreakMode = LineBreakMode.TailTruncation
				};
				Grid.SetColumn(qty, 1);
				qty.SetBinding(Label.TextProperty, "SalesOrderDetailSpecialOffer.Name");
				layout.Children.Add(qty);

				Label total = new Label
				{
					HorizontalTextAlignment = TextAlignment.End
				};
				Grid.SetColumn(total, 2);
				// Discount shows with two decimals, e.g. 5 becomes "5.00".
				total.SetBinding(Label.TextProperty, "SalesOrderDetailSpecialOffer.DiscountValue", stringFormat: "{0:0.00}");
				layout.Children.Add(total);

				// Return an assembled ViewCell.
				return new ViewCell { View = layout };
			});
			_productPageTemplate = new DataTemplate(() => {
				// Declare controls
				Grid layout = new Grid();
				Frame frame = new Frame { Padding = new Thickness(0, 0, 0, 0), Margin = new Thickness(0), CornerRadius = 10 };
				// Colours bind to the item's BackColor and ForeColor, so each tile takes its
				// colours from its own data.
				layout.SetBinding(VisualElement.BackgroundColorProperty, "BackColor");

				Label name = new Label { HorizontalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, 0, 0, 0), LineBreakMode = LineBreakMode.CharacterWrap, WidthRequest = 94 };
				name.SetBinding(Label.TextProperty, "Name");
				name.SetBinding(Label.TextColorProperty, "ForeColor");

				TapGestureRecognizer tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
				// The source is the page itself, so the command resolves through the page's
				// BindingContext rather than the tile's item; CommandParameter "." passes the
				// tapped item.
				tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ProductPageTouchedCommand", source: this));
				tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
				name.GestureRecognizers.Add(tap);

				layout.Children.Add(name);
				frame.Content = layout;
				// Return the assembled frame.
				return frame;
			});
		}
	}
}
