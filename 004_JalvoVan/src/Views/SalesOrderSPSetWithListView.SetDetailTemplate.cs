/*
 * Builds one set-detail row in code: a five-column grid showing quantity, name, and a
 * count/slash/total triple whose color follows completion. Every binding except the tap command
 * resolves against the row's binding context, and a tap sends that context to a command on the
 * page. The color converter is looked up by key, first in page resources and then in application
 * resources.
 */
using Xamarin.Forms;

namespace JalvoVan.Views
{
    public partial class SalesOrderSPSetWithListView : ContentPage
    {
        private object LoadSetDetailTemplate()
        {
            // Column widths: 48 for quantity, star for the name, then 16, 8 and 16 for the count,
            // the slash and the number of choices.
            var row = new Grid { ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(48) }, new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = new GridLength(16) }, new ColumnDefinition { Width = new GridLength(8) }, new ColumnDefinition { Width = new GridLength(16) }, }, Padding = new Thickness(0, 0, 4, 4), HeightRequest = 48 };
            var page = this;
            // The "as" cast gives null when the key is missing or the resource is not an
            // IValueConverter, and the color bindings then run without a converter.
            var completedConverter = FindResource("BoolToCompletedConverter") as IValueConverter;

            var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            // The command lives on the page's BindingContext, not on the row item, so the
            // binding uses the page as source.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ValidSetCommand", source: page));
            // The "." path passes the whole row context as the command parameter, not one of its
            // properties.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            row.GestureRecognizers.Add(tap);

            // Right-aligned with a right margin of 10 that, together with the name's left margin
            // of 10, leaves a 20-unit gap between quantity and name.
            var qtyLabel = new Label { HorizontalTextAlignment = TextAlignment.End, VerticalTextAlignment = TextAlignment.Center, FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label)), FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.CharacterWrap, Margin = new Thickness(0, 0, 10, 0) };
            qtyLabel.SetBinding(Label.TextProperty, new Binding("Qty"));
            Grid.SetColumn(qtyLabel, 0);
            row.Children.Add(qtyLabel);

            var nameLabel = new Label { HorizontalTextAlignment = TextAlignment.Start, FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label)), FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(10, 0, 0, 0), LineBreakMode = LineBreakMode.CharacterWrap };
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
            Grid.SetColumn(nameLabel, 1);
            row.Children.Add(nameLabel);

            var countLabel = new Label { HorizontalTextAlignment = TextAlignment.End, FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label)), FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, 0, 0, 0), LineBreakMode = LineBreakMode.CharacterWrap };
            countLabel.SetBinding(Label.TextProperty, new Binding("SetDetailCount"));
            // The count, slash and choice labels all bind IsSetCompleted through the same
            // converter, so the three change color together.
            countLabel.SetBinding(Label.TextColorProperty, new Binding("IsSetCompleted", converter: completedConverter));
            Grid.SetColumn(countLabel, 2);
            row.Children.Add(countLabel);

            // The slash text is fixed, so only its color is bound.
            var separatorLabel = new Label { Text = "/", HorizontalTextAlignment = TextAlignment.Center, FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label)), FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, 0, 0, 0), LineBreakMode = LineBreakMode.CharacterWrap };
            separatorLabel.SetBinding(Label.TextColorProperty, new Binding("IsSetCompleted", converter: completedConverter));
            Grid.SetColumn(separatorLabel, 3);
            row.Children.Add(separatorLabel);

            var choiceLabel = new Label { HorizontalTextAlignment = TextAlignment.Start, FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label)), FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, 0, 0, 0), LineBreakMode = LineBreakMode.CharacterWrap };
            choiceLabel.SetBinding(Label.TextProperty, new Binding("NbOfChoiceInSet"));
            choiceLabel.SetBinding(Label.TextColorProperty, new Binding("IsSetCompleted", converter: completedConverter));
            Grid.SetColumn(choiceLabel, 4);
            row.Children.Add(choiceLabel);

            return row;
        }

        private object FindResource(string key)
        {
            // A key defined on the page wins over one defined at app level.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            // Stays null when the key is not found at app level, so the method returns null rather
            // than throwing.
            object appValue = null;
            // If Application.Current or its Resources is null, the null-conditional skips the
            // lookup entirely.
            Application.Current?.Resources?.TryGetValue(key, out appValue);
            return appValue;
        }
    }
}
