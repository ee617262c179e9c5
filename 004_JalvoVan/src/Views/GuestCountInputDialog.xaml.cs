/*
 * Builds a guest-count entry page in code and binds it to a view model exposing Title, Message,
 * Value and a set of commands. The third row holds two panels, a digit keypad and a grid of preset
 * counts, whose visibility is bound to IsNumericInput and its inverse, so one shows at a time.
 * Keypad digits go to CharCommand and presets to GuestCountCommand, each with its number as a
 * string parameter. The back button is handed to the view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    public partial class GuestCountInputDialog : ContentPage
    {
        public GuestCountInputDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returning true marks the press as handled, so the page is not popped here; the view
        /// model, if bound, decides what happens.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as ViewModels.GuestCountInputDialogViewModel)?.OnBackButtonPressed();
            return true;
        }

        private void InitializeComponent()
        {
            Resources = new ResourceDictionary();
            NavigationPage.SetHasNavigationBar(this, true);
            NavigationPage.SetHasBackButton(this, true);
            this.SetBinding(TitleProperty, "Title");

            var rootGrid = new Grid();
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(52) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(52) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Header: title and close button
            var headerGrid = new Grid
            {
                Margin = new Thickness(0),
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            Grid.SetRow(headerGrid, 0);
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });

            var titleLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
                Style = FindResource<Style>("HeaderDialogLabelStyle")
            };
            Grid.SetColumnSpan(titleLabel, 3);
            Grid.SetColumn(titleLabel, 0);
            titleLabel.SetBinding(Label.TextProperty, "Title");
            headerGrid.Children.Add(titleLabel);

            var cancelButton = new Button
            {
                Text = " ",
                ImageSource = "ic_clear_white_36dp",
                Margin = new Thickness(3)
            };
            cancelButton.SetBinding(Button.CommandProperty, "CancelCommand");
            Grid.SetColumn(cancelButton, 2);
            headerGrid.Children.Add(cancelButton);
            rootGrid.Children.Add(headerGrid);

            var messageLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                TextDecorations = TextDecorations.Underline,
                Margin = new Thickness(0, 20, 0, 0)
            };
            Grid.SetRow(messageLabel, 1);
            messageLabel.SetBinding(Label.TextProperty, "Message");
            rootGrid.Children.Add(messageLabel);

            // Numeric keypad input
            var numericLayout = new StackLayout
            {
                Margin = new Thickness(2),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(numericLayout, 2);
            numericLayout.SetBinding(VisualElement.IsVisibleProperty, "IsNumericInput");

            var valueLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            valueLabel.SetBinding(Label.TextProperty, "Value");
            numericLayout.Children.Add(valueLabel);

            var keypadGrid = CreatePadGrid();
            for (int digit = 1; digit <= 9; digit++)
            {
                string text = digit.ToString();
                keypadGrid.Children.Add(CreatePadButton(text, "CharCommand", text, (digit - 1) / 3, (digit - 1) % 3));
            }
            keypadGrid.Children.Add(CreatePadButton("C", "ResetCharCommand", null, 3, 0));
            keypadGrid.Children.Add(CreatePadButton("0", "CharCommand", "0", 3, 1));
            numericLayout.Children.Add(keypadGrid);

            var okButton = new Button
            {
                Text = "Valider",
                HeightRequest = 52,
                Style = FindResource<Style>("OkButtonStyle")
            };
            okButton.SetBinding(Button.CommandProperty, "OkCommand");
            numericLayout.Children.Add(okButton);
            rootGrid.Children.Add(numericLayout);

            // Quick guest count selection
            var quickLayout = new StackLayout
            {
                Margin = new Thickness(2),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(quickLayout, 2);
            quickLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsNumericInput", converter: FindResource<IValueConverter>("InverseBoolConverter")));

            var guestCountGrid = CreatePadGrid();
            for (int count = 1; count <= 12; count++)
            {
                string text = count == 1 ? "1 cv" : count + " cvs";
                guestCountGrid.Children.Add(CreatePadButton(text, "GuestCountCommand", count.ToString(), (count - 1) / 3, (count - 1) % 3));
            }
            quickLayout.Children.Add(guestCountGrid);

            var actionsGrid = new Grid();
            actionsGrid.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsLIMVisible", converter: FindResource<IValueConverter>("InverseBoolConverter")));
            actionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            actionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            actionsGrid.Children.Add(CreateActionButton("Pas de couvert", "GuestCountCommand", "0", 0, true));
            actionsGrid.Children.Add(CreateActionButton("Pavé", "ToggleIsNumericInputCommand", null, 1, false));
            quickLayout.Children.Add(actionsGrid);

            var limActionsGrid = new Grid();
            limActionsGrid.SetBinding(VisualElement.IsVisibleProperty, "IsLIMVisible");
            limActionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            limActionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            limActionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            limActionsGrid.Children.Add(CreateActionButton("Pas de couvert", "GuestCountCommand", "0", 0, true));
            var limButton = CreateActionButton("Limonade", "LimOKCommand", "0", 1, true);
            limButton.Padding = new Thickness(0);
            limActionsGrid.Children.Add(limButton);
            limActionsGrid.Children.Add(CreateActionButton("Pavé", "ToggleIsNumericInputCommand", null, 2, false));
            quickLayout.Children.Add(limActionsGrid);
            rootGrid.Children.Add(quickLayout);

            Content = rootGrid;
        }

        /// <summary>
        /// The indexer throws if the key is absent from the application resources, and the cast
        /// fails if the entry has another type.
        /// </summary>
        private static T FindResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Four fixed 52-unit rows and three star columns hold twelve buttons; item n lands at row
        /// (n-1)/3, column (n-1)%3, so 8 goes to row 2, column 1.
        /// </summary>
        private static Grid CreatePadGrid()
        {
            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Padding = new Thickness(0, 20, 0, 0)
            };
            for (int row = 0; row < 4; row++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(52) });
            }
            for (int column = 0; column < 3; column++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }
            return grid;
        }

        private static Button CreatePadButton(string text, string commandPath, string commandParameter, int row, int column)
        {
            var button = new Button
            {
                Text = text,
                Style = FindResource<Style>("NumButtonStyle")
            };
            Grid.SetRow(button, row);
            Grid.SetColumn(button, column);
            button.SetBinding(Button.CommandProperty, commandPath);
            // When null the parameter stays unset, so commands such as ResetCharCommand get no
            // argument.
            if (commandParameter != null)
            {
                button.CommandParameter = commandParameter;
            }
            return button;
        }

        private static Button CreateActionButton(string text, string commandPath, string commandParameter, int column, bool bodyFontSize)
        {
            var button = new Button
            {
                Text = text,
                HeightRequest = 80,
                Style = FindResource<Style>("NumButtonStyle")
            };
            Grid.SetColumn(button, column);
            button.SetBinding(Button.CommandProperty, commandPath);
            if (commandParameter != null)
            {
                button.CommandParameter = commandParameter;
            }
            // The font size is set after the style, so this local value overrides any size the
            // style gives.
            if (bodyFontSize)
            {
                button.FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Button));
            }
            return button;
        }
    }
}
