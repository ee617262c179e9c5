/*
 * Shows a page that lists pending cart sales orders, with each list row built in code instead of
 * in XAML. The constructor loads the XAML controls and then gives the list a DataTemplate whose
 * factory builds a new ViewCell for each row. Each cell binds to its own order item for display,
 * and binds its two context actions to reject and restore commands on the page's view model.
 * Presses of the hardware back button go to the view model and are consumed, so the page does not
 * pop by itself.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class PendingCartSalesOrdersDialogView : ContentPage
    {
        public PendingCartSalesOrdersDialogView()
        {
            InitializeComponent();
            // The template is set after InitializeComponent because that call creates the controls
            // declared in XAML, such as listView.
            listView.ItemTemplate = new DataTemplate(LoadDataTemplate);
        }

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as ViewModels.PendingCartSalesOrdersDialogViewModel)?.OnBackButtonPressed();
            // Returning true marks the back press as handled, so Xamarin.Forms skips its default
            // navigation. The press is still swallowed when BindingContext is not a
            // PendingCartSalesOrdersDialogViewModel, because the null-conditional call is then
            // skipped.
            return true;
        }

        /// <summary>
        /// The list calls this factory for each cell it creates, so every row gets its own controls
        /// and menu items. The cell's BindingContext is the row's order item, which is what the
        /// relative bindings below resolve against.
        /// </summary>
        private object LoadDataTemplate()
        {
            ViewCell result = new ViewCell();
            MenuItem menuItem = new MenuItem();
            // The path "." passes the whole row item as the command parameter, so the command
            // receives the order it should act on.
            menuItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
            // The command is read through _View's BindingContext and not the cell's, because the
            // cell's context is the order item, which does not expose the page-level commands.
            menuItem.SetBinding(MenuItem.CommandProperty, new Binding("BindingContext.RejectCommand", source: _View));
            menuItem.Text = "Refuser la commande";
            menuItem.IsDestructive = true;
            menuItem.IconImageSource = "ic_cancel_white_36dp";
            result.ContextActions.Add(menuItem);
            MenuItem menuItem2 = new MenuItem();
            menuItem2.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
            menuItem2.SetBinding(MenuItem.CommandProperty, new Binding("BindingContext.RestoreCommand", source: _View));
            menuItem2.Text = "Retaurer la commande";
            // Only the reject action is marked destructive, so on iOS only it gets the red
            // destructive style.
            menuItem2.IsDestructive = false;
            menuItem2.IconImageSource = "ic_undo_white_36dp";
            result.ContextActions.Add(menuItem2);
            // The grid has fixed widths of 100, 48, 90 and 100, and a star column that takes the
            // rest. Several labels share one column and differ only in vertical alignment (Start,
            // Center, End), so they stack inside the single 44-unit row without needing extra
            // rows.
            Grid grid = new Grid();
            grid.Padding = new Thickness(0.0, 0.0, 0.0, 0.0);
            grid.HeightRequest = 44.0;
            ColumnDefinition element = new ColumnDefinition
            {
                Width = new GridLength(100)
            };
            grid.ColumnDefinitions.Add(element);
            ColumnDefinition element2 = new ColumnDefinition
            {
                Width = new GridLength(48)
            };
            grid.ColumnDefinitions.Add(element2);
            ColumnDefinition element3 = new ColumnDefinition
            {
                Width = new GridLength(90)
            };
            grid.ColumnDefinitions.Add(element3);
            ColumnDefinition element4 = new ColumnDefinition
            {
                Width = new GridLength(100)
            };
            grid.ColumnDefinitions.Add(element4);
            ColumnDefinition element5 = new ColumnDefinition
            {
                Width = GridLength.Star
            };
            grid.ColumnDefinitions.Add(element5);
            Label element6 = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0.0),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.Center
            };
            element6.SetBinding(Label.TextProperty, new Binding("DisplayName"));
            // Column 0 stacks three labels: the name centered, the group at the top with a 3-unit
            // top margin, and the creation date at the bottom.
            Grid.SetColumn(element6, 0);
            grid.Children.Add(element6);
            Label element7 = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0.0, 3.0, 0.0, 0.0),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.Start
            };
            element7.SetBinding(Label.TextProperty, new Binding("Group"));
            Grid.SetColumn(element7, 0);
            grid.Children.Add(element7);
            Label element8 = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0.0, 0.0, 0.0, 0.0),
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.End
            };
            // The format shows day/month/year and then 24-hour time with seconds.
            element8.SetBinding(Label.TextProperty, new Binding("CreateDate", stringFormat: "{0:dd/MM/yyyy HH:mm:ss}"));
            Grid.SetColumn(element8, 0);
            grid.Children.Add(element8);
            Label element9 = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0.0, 0.0, 0.0, 0.0),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.Center
            };
            // Column 1 puts the guest count in the middle and the creating user's login in small
            // text at the bottom.
            element9.SetBinding(Label.TextProperty, new Binding("DisplayGuestCount"));
            Grid.SetColumn(element9, 1);
            grid.Children.Add(element9);
            Label element10 = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0.0, 0.0, 0.0, 0.0),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.End
            };
            element10.SetBinding(Label.TextProperty, new Binding("CreateUserLogin"));
            Grid.SetColumn(element10, 1);
            grid.Children.Add(element10);
            Label element11 = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0.0, 0.0, 8.0, 0.0),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.Center
            };
            // "{0:c}" formats TotalDue as currency in the current culture. The 8-unit right margin
            // keeps it clear of the status column.
            element11.SetBinding(Label.TextProperty, new Binding("TotalDue", stringFormat: "{0:c}"));
            Grid.SetColumn(element11, 2);
            grid.Children.Add(element11);
            Label element12 = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0.0, 0.0, 0.0, 0.0),
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.End
            };
            element12.SetBinding(Label.TextProperty, new Binding("DisplaySourceOrigin"));
            Grid.SetColumn(element12, 2);
            grid.Children.Add(element12);
            object statusConverter;
            // The converter is looked up in the page's own resources first and falls back to the
            // application's resources. The lookup runs again for every cell the factory builds.
            if (!Resources.TryGetValue("CartStatusToStringConverter", out statusConverter))
            {
                statusConverter = Application.Current.Resources["CartStatusToStringConverter"];
            }
            Label element13 = new Label
            {
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(0.0, 0.0, 8.0, 0.0),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.Center
            };
            // Status is shown through the converter and not as its raw value. The label is
            // start-aligned, unlike most other columns.
            element13.SetBinding(Label.TextProperty, new Binding("Status", converter: (IValueConverter)statusConverter));
            Grid.SetColumn(element13, 3);
            grid.Children.Add(element13);
            Label element14 = new Label
            {
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(0.0, 0.0, 8.0, 0.0),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.Center
            };
            element14.SetBinding(Label.TextProperty, new Binding("CustomerComment"));
            // The customer comment sits in the star column, so it gets whatever width is left over
            // and wraps by character. The login information sits below it at the bottom.
            Grid.SetColumn(element14, 4);
            grid.Children.Add(element14);
            Label element15 = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0.0, 0.0, 0.0, 0.0),
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.End
            };
            element15.SetBinding(Label.TextProperty, new Binding("CustomerLoginInformation"));
            Grid.SetColumn(element15, 4);
            grid.Children.Add(element15);
            // The grid becomes the cell's content. The two menu items added earlier appear as the
            // cell's context actions, through a long press on Android or a swipe on iOS.
            result.View = grid;
            return result;
        }
    }
}
