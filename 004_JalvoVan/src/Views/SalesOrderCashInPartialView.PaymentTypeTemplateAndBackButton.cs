/*
 * Supplies a list row template whose rounded frame holds one label bound to each item's Label,
 * ForeColor and BackColor, and swallows the hardware back button.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Brimera.Objects;
using Brimera.ApplicationObjects;
using Brimera.Common;

namespace JalvoVan.Views
{
	public partial class SalesOrderCashInPartialView : ContentPage
	{
		/// <summary>
		/// Each call returns a new DataTemplate; its inner lambda runs once per row, so no views
		/// are shared between rows.
		/// </summary>
		Func<DataTemplate> CreateDataTemplateForPaymentType =>
			() => new DataTemplate(() =>
			{
				var frame = new Frame
				{
					Padding = 0,
					CornerRadius = 10f,
					HeightRequest = 40,
					Margin = new Thickness(2, 0, 2, 4),
				};
				var grid = new Grid { Padding = 0 };
				var label = new Label
				{
					Margin = new Thickness(0, 0, 0, 0),
					HorizontalTextAlignment = TextAlignment.Start,
					Padding = new Thickness(4, 0, 0, 0),
					LineBreakMode = LineBreakMode.CharacterWrap,
					VerticalTextAlignment = TextAlignment.Center					
				};
				// Binding paths resolve against the row's item.
				label.SetBinding(Label.TextProperty, new Binding(path: "Label"));
				label.SetBinding(Label.TextColorProperty, new Binding(path: "ForeColor"));
				label.SetBinding(Label.BackgroundColorProperty, new Binding(path: "BackColor"));
				grid.Children.Add(label, 0, 0);
				frame.Content = grid;
				return new ViewCell { View = frame };
			});

		protected override bool OnBackButtonPressed()
		{
			// Returning true marks the press handled, so the page is not popped.
			return true;
		}
	}
}
