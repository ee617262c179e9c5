/*
 * Builds a sales-order list row in code rather than XAML. The row is a ViewCell holding a
 * four-column grid whose labels and shapes bind to properties of the row's data item. Several
 * elements share a column and sit in the grid's single row, so their vertical alignment and
 * margins are what keep them apart. The two colour converters come from FindResource, which tries
 * the page's resources and then the application's. It throws if a key is in neither, so both
 * converter keys must be registered before the template is built.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace JalvoVan.Views
{
    public partial class SalesOrderMapDialogView
    {
        /// <summary>
        /// Returns a fresh cell on each call, so it can serve as a template factory; every bound
        /// path resolves against whatever item the list assigns as the cell's binding context.
        /// </summary>
        internal object LoadSalesOrderRowTemplate()
        {
            // The name scope is attached to the cell so that the cell, not the page, owns any
            // names registered inside this row.
            var nameScope = new NameScope();
            var cell = new ViewCell();
            NameScope.SetNameScope(cell, nameScope);

            var rowGrid = new Grid
            {
                Padding = new Thickness(0, 0, 0, 0),
                HeightRequest = 40d
            };
            // Column widths are 110, 44, star and 90. The star column takes whatever width is left
            // after the 244 fixed units.
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(44) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(90) });

            var statusFrame = new Frame
            {
                CornerRadius = 10f,
                Margin = new Thickness(4),
                Padding = new Thickness(0)
            };
            // Column 0 holds a rounded frame. Its inner grid stacks three labels in one cell,
            // separated only by vertical alignment: the name in the centre, the group at the top
            // and the POS machine name at the bottom.
            Grid.SetColumn(statusFrame, 0);

            var frameGrid = new Grid();

            var displayNameLabel = new Label();
            displayNameLabel.SetBinding(Label.TextProperty, "DisplayName");
            displayNameLabel.HorizontalTextAlignment = TextAlignment.Center;
            displayNameLabel.LineBreakMode = LineBreakMode.CharacterWrap;
            displayNameLabel.VerticalTextAlignment = TextAlignment.Center;
            // The path "." hands the converter the whole item rather than a single property, so
            // the status colour can depend on any field of the sales order.
            displayNameLabel.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding(".", converter: (IValueConverter)FindResource("SalesOrderToStatusColorConverter")));
            frameGrid.Children.Add(displayNameLabel);

            var groupLabel = new Label();
            groupLabel.SetBinding(Label.TextProperty, "Group");
            groupLabel.FontSize = Device.GetNamedSize(NamedSize.Micro, groupLabel);
            groupLabel.HorizontalTextAlignment = TextAlignment.Center;
            // The 3-unit top margin keeps the small group text off the frame's rounded top edge.
            // The matching 1-unit bottom margin does the same for the POS machine label.
            groupLabel.Margin = new Thickness(0, 3, 0, 0);
            groupLabel.LineBreakMode = LineBreakMode.CharacterWrap;
            groupLabel.VerticalTextAlignment = TextAlignment.Start;
            frameGrid.Children.Add(groupLabel);

            var posMachineLabel = new Label();
            posMachineLabel.SetBinding(Label.TextProperty, "EditPosMachineName");
            posMachineLabel.FontSize = Device.GetNamedSize(NamedSize.Micro, posMachineLabel);
            posMachineLabel.HorizontalTextAlignment = TextAlignment.Center;
            posMachineLabel.Margin = new Thickness(0, 0, 0, 1);
            posMachineLabel.LineBreakMode = LineBreakMode.CharacterWrap;
            posMachineLabel.VerticalTextAlignment = TextAlignment.End;
            frameGrid.Children.Add(posMachineLabel);

            statusFrame.Content = frameGrid;
            rowGrid.Children.Add(statusFrame);

            var customerLoginLabel = new Label();
            customerLoginLabel.SetBinding(Label.TextProperty, "CustomerLoginInformation");
            // Column 1 has two labels that share one cell: customer login information aligned to
            // the top and the guest count aligned to the bottom.
            Grid.SetColumn(customerLoginLabel, 1);
            customerLoginLabel.HorizontalTextAlignment = TextAlignment.Center;
            customerLoginLabel.Margin = new Thickness(0, 4, 0, 0);
            // HeadTruncation drops the start of a long value and keeps its end visible.
            customerLoginLabel.LineBreakMode = LineBreakMode.HeadTruncation;
            customerLoginLabel.VerticalTextAlignment = TextAlignment.Start;
            rowGrid.Children.Add(customerLoginLabel);

            var guestCountLabel = new Label();
            // The format appends a suffix, so a GuestCount of 3 shows as "3 Cv".
            guestCountLabel.SetBinding(Label.TextProperty, new Binding("GuestCount", stringFormat: "{0} Cv"));
            Grid.SetColumn(guestCountLabel, 1);
            guestCountLabel.HorizontalTextAlignment = TextAlignment.Center;
            guestCountLabel.Margin = new Thickness(0, 0, 0, 2);
            guestCountLabel.LineBreakMode = LineBreakMode.CharacterWrap;
            guestCountLabel.VerticalTextAlignment = TextAlignment.End;
            rowGrid.Children.Add(guestCountLabel);

            var createDateLabel = new Label();
            // This uses a fixed day-first pattern, so a creation at 2:05:09 PM on the 7th of March
            // shows as "07/03/yyyy 14:05:09" with the year filled in. The user login sits centred
            // above the date in the same column.
            createDateLabel.SetBinding(Label.TextProperty, new Binding("CreateDate", stringFormat: "{0:dd/MM/yyyy HH:mm:ss}"));
            Grid.SetColumn(createDateLabel, 2);
            createDateLabel.HorizontalTextAlignment = TextAlignment.Center;
            createDateLabel.Margin = new Thickness(0, 0, 0, 0);
            createDateLabel.FontSize = Device.GetNamedSize(NamedSize.Micro, createDateLabel);
            createDateLabel.LineBreakMode = LineBreakMode.CharacterWrap;
            createDateLabel.VerticalTextAlignment = TextAlignment.End;
            rowGrid.Children.Add(createDateLabel);

            var createUserLabel = new Label();
            createUserLabel.SetBinding(Label.TextProperty, "CreateUserLogin");
            Grid.SetColumn(createUserLabel, 2);
            createUserLabel.HorizontalTextAlignment = TextAlignment.Center;
            createUserLabel.Margin = new Thickness(0, 0, 0, 0);
            createUserLabel.LineBreakMode = LineBreakMode.CharacterWrap;
            createUserLabel.VerticalTextAlignment = TextAlignment.Center;
            rowGrid.Children.Add(createUserLabel);

            var totalDueLabel = new Label();
            // "{0:c}" formats as currency using the current culture. The label is right-aligned
            // with an 8-unit right margin.
            totalDueLabel.SetBinding(Label.TextProperty, new Binding("TotalDue", stringFormat: "{0:c}"));
            Grid.SetColumn(totalDueLabel, 3);
            totalDueLabel.HorizontalTextAlignment = TextAlignment.End;
            totalDueLabel.Margin = new Thickness(0, 0, 8, 0);
            totalDueLabel.LineBreakMode = LineBreakMode.CharacterWrap;
            totalDueLabel.VerticalTextAlignment = TextAlignment.Center;
            rowGrid.Children.Add(totalDueLabel);

            // The send-status indicator and the level grid below are both 20 by 20 and
            // start-aligned in column 3, so the level text is drawn on top of this coloured shape.
            var sendStatusBox = new BoxView
            {
                WidthRequest = 20d,
                HeightRequest = 20d,
                Margin = new Thickness(0, 1, 0, 0),
                CornerRadius = new CornerRadius(25, 25, 25, 25),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(sendStatusBox, 3);
            // The colour comes from the converter applied to CurrentLevelSendStatus. A missing
            // converter key makes FindResource throw before the cell is returned.
            sendStatusBox.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("CurrentLevelSendStatus", converter: (IValueConverter)FindResource("SendStatusToColorConverter")));
            rowGrid.Children.Add(sendStatusBox);

            var levelGrid = new Grid
            {
                WidthRequest = 20d,
                HeightRequest = 20d,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(0),
                ColumnSpacing = 0d,
                RowSpacing = 0d
            };
            Grid.SetColumn(levelGrid, 3);

            // This label's text comes from the item's LastRequesteLevelToString property. It is
            // centred inside the 20-unit grid so that it lines up over the indicator.
            var levelLabel = new Label();
            levelLabel.SetBinding(Label.TextProperty, "LastRequesteLevelToString");
            levelLabel.HorizontalTextAlignment = TextAlignment.Center;
            levelLabel.VerticalTextAlignment = TextAlignment.Center;
            levelGrid.Children.Add(levelLabel);

            rowGrid.Children.Add(levelGrid);

            cell.View = rowGrid;
            return cell;
        }

        /// <summary>
        /// Looks the key up in the page's resources, then in the application resources.
        /// </summary>
        private object FindResource(string key)
        {
            // Page-level resources are checked first, so a page entry shadows an application entry
            // that has the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            var application = Application.Current;
            if (application != null && application.Resources != null && application.Resources.TryGetValue(key, out var applicationValue))
                return applicationValue;

            // Failing loudly here means a misspelled or missing key stops the row from being
            // built, instead of the binding silently running without a converter.
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
