/*
 * Shows sales orders in a tabbed dialog, where each tab's list builds its rows through
 * LoadSalesOrderRowTemplate, wrapped in a DataTemplate resource. When the selected tab changes,
 * the page calls OnAppearing(false) on that tab's SalesOrderListHolder binding context. The
 * hardware back button is passed to the SalesOrderListDialogViewModel and is never left to the
 * platform. Row colours come from converters found by FindResource, which tries page resources
 * first and then application resources.
 */
using System.ComponentModel;
using JalvoVan.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views {

    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class SalesOrderListDialogView : TabbedPage {

        /// <summary>
        /// The order row of the tabs' lists is built in code and handed to the XAML as the
        /// SalesOrderRowTemplate resource, so it must be there before InitializeComponent. A tab
        /// reads its orders the first time it is shown.
        /// </summary>
        public SalesOrderListDialogView() {
            Resources.Add("SalesOrderRowTemplate", new DataTemplate(LoadSalesOrderRowTemplate));
            InitializeComponent();
            // Tabs whose binding context is not a SalesOrderListHolder, or a null CurrentPage,
            // fall through the null-conditional chain and get no call.
            CurrentPageChanged += (sender, e) => (CurrentPage?.BindingContext as SalesOrderListHolder)?.OnAppearing(false);
        }

        /// <summary>
        /// Returning true marks the press as handled, so the platform does not pop the page.
        /// Whether the dialog closes is up to the view model, and nothing happens if the binding
        /// context has another type.
        /// </summary>
        protected override bool OnBackButtonPressed() {
            (BindingContext as SalesOrderListDialogViewModel)?.OnBackButtonPressed();
            return true;
        }

        /// <summary>
        /// The DataTemplate calls this for each cell it creates, so every row gets its own controls
        /// and bindings, resolved against that row's order object. The converters are looked up
        /// again on each call.
        /// </summary>
        internal object LoadSalesOrderRowTemplate() {
            var viewCell = new ViewCell();

            var rowGrid = new Grid {
                Padding = new Thickness(0, 0, 0, 0),
                HeightRequest = 40
            };
            // Four columns: 110 for the name frame, 44 for customer and guest count, the star
            // column for date and user, and 90 for total, send status and level. The star column
            // takes what is left, so a 400-wide row leaves it 156 minus any column spacing.
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(44) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(90) });

            var nameFrame = new Frame {
                CornerRadius = 10f,
                Margin = new Thickness(4),
                Padding = new Thickness(0)
            };
            Grid.SetColumn(nameFrame, 0);

            // No rows or columns are defined, so all three labels share one cell. Their vertical
            // alignments keep them apart: group at the top, name in the middle and machine name at
            // the bottom.
            var nameGrid = new Grid();

            var displayNameLabel = new Label {
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.Center
            };
            displayNameLabel.SetBinding(Label.TextProperty, new Binding("DisplayName"));
            // Path "." hands the whole order object to the converter instead of a single property.
            displayNameLabel.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding(".", converter: (IValueConverter)FindResource("SalesOrderToStatusColorConverter")));
            nameGrid.Children.Add(displayNameLabel);

            var groupLabel = new Label {
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 3, 0, 0),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.Start
            };
            groupLabel.SetBinding(Label.TextProperty, new Binding("Group"));
            nameGrid.Children.Add(groupLabel);

            var machineLabel = new Label {
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 0, 1),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.End
            };
            machineLabel.SetBinding(Label.TextProperty, new Binding("EditPosMachineName"));
            nameGrid.Children.Add(machineLabel);

            nameFrame.Content = nameGrid;
            rowGrid.Children.Add(nameFrame);

            var customerLabel = new Label {
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 4, 0, 0),
                LineBreakMode = LineBreakMode.HeadTruncation,
                VerticalTextAlignment = TextAlignment.Start
            };
            customerLabel.SetBinding(Label.TextProperty, new Binding("CustomerLoginInformation"));
            // The customer label and the guest count share column 1, kept apart by Start and End
            // vertical alignment.
            Grid.SetColumn(customerLabel, 1);
            rowGrid.Children.Add(customerLabel);

            var guestCountLabel = new Label {
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 0, 2),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.End
            };
            // A GuestCount of 4 is shown as "4 Cv".
            guestCountLabel.SetBinding(Label.TextProperty, new Binding("GuestCount", stringFormat: "{0} Cv"));
            Grid.SetColumn(guestCountLabel, 1);
            rowGrid.Children.Add(guestCountLabel);

            var createDateLabel = new Label {
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 0, 0),
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.End
            };
            // Formats as day/month/year with 24-hour time and seconds, at the bottom of column 2.
            // The user login label below is centred in the same column.
            createDateLabel.SetBinding(Label.TextProperty, new Binding("CreateDate", stringFormat: "{0:dd/MM/yyyy HH:mm:ss}"));
            Grid.SetColumn(createDateLabel, 2);
            rowGrid.Children.Add(createDateLabel);

            var createUserLabel = new Label {
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 0, 0),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.Center
            };
            createUserLabel.SetBinding(Label.TextProperty, new Binding("CreateUserLogin"));
            Grid.SetColumn(createUserLabel, 2);
            rowGrid.Children.Add(createUserLabel);

            var totalDueLabel = new Label {
                HorizontalTextAlignment = TextAlignment.End,
                Margin = new Thickness(0, 0, 8, 0),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.Center
            };
            // "c" formats with the current culture's currency, right-aligned with an 8-unit gap
            // from the column edge.
            totalDueLabel.SetBinding(Label.TextProperty, new Binding("TotalDue", stringFormat: "{0:c}"));
            Grid.SetColumn(totalDueLabel, 3);
            rowGrid.Children.Add(totalDueLabel);

            // The radius exceeds half of the 20×20 size, so the box draws as a round dot at the
            // start of column 3, to the left of the right-aligned total.
            var sendStatusBox = new BoxView {
                WidthRequest = 20,
                HeightRequest = 20,
                Margin = new Thickness(0, 1, 0, 0),
                CornerRadius = new CornerRadius(25, 25, 25, 25),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(sendStatusBox, 3);
            sendStatusBox.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("CurrentLevelSendStatus", converter: (IValueConverter)FindResource("SendStatusToColorConverter")));
            rowGrid.Children.Add(sendStatusBox);

            // This grid is the same size and alignment as the dot and is added after it, so the
            // level text sits on top of the coloured dot.
            var levelGrid = new Grid {
                WidthRequest = 20,
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(0),
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            Grid.SetColumn(levelGrid, 3);

            var levelLabel = new Label {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            levelLabel.SetBinding(Label.TextProperty, new Binding("LastRequesteLevelToString"));
            levelGrid.Children.Add(levelLabel);

            rowGrid.Children.Add(levelGrid);

            viewCell.View = rowGrid;
            return viewCell;
        }

        /// <summary>
        /// Returns the page resource with that key, else the application resource, else null.
        /// </summary>
        private object FindResource(string key) {
            // Page resources are checked first, so a page entry overrides an application entry
            // with the same key.
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out object applicationValue))
                return applicationValue;
            return null;
        }
    }
}
