/*
 * Builds in code a one-field input page for InputDialogViewModel. The entry edits Value and
 * follows the view model's IsPassword, IsClearedText and IsNumeric flags, the last two through the
 * nested converters. Pressing the Valider button or the keyboard's return key runs OkCommand.
 * Annuler and the device back button go to the view model.
 */
using JalvoVan.ViewModels.Dialogs;
using Xamarin.Forms;

namespace JalvoVan.Views.Dialogs
{
    /// <summary>
    /// View of InputDialogViewModel: the message, one entry, OK and Cancel.
    /// </summary>
    public class InputDialogView : ContentPage
    {
        public InputDialogView()
        {
            this.SetBinding(TitleProperty, "Title");

            var messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, 20, 0, 10) };
            messageLabel.SetBinding(Label.TextProperty, "Message");

            // The AutomationId lets UI tests find the entry by name.
            var entry = new Entry { AutomationId = "ValueEntry" };
            // Entry.Text binds TwoWay by default, so typing updates Value.
            entry.SetBinding(Entry.TextProperty, "Value");
            entry.SetBinding(Entry.IsPasswordProperty, "IsPassword");
            entry.SetBinding(Entry.ClearButtonVisibilityProperty, new Binding("IsClearedText", converter: new BoolToClearButtonVisibility()));
            entry.SetBinding(Entry.KeyboardProperty, new Binding("IsNumeric", converter: new BoolToKeyboard()));
            // The keyboard's return key runs OkCommand, the same command as the Valider button.
            entry.SetBinding(Entry.ReturnCommandProperty, "OkCommand");

            var okButton = new Button { Text = "Valider" };
            okButton.SetBinding(Button.CommandProperty, "OkCommand");
            var cancelButton = new Button { Text = "Annuler" };
            cancelButton.SetBinding(Button.CommandProperty, "CancelCommand");

            // Two equal columns put cancel on the left and validate on the right.
            var buttons = new Grid();
            buttons.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            buttons.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            buttons.Children.Add(cancelButton, 0, 0);
            buttons.Children.Add(okButton, 1, 0);

            Content = new StackLayout
            {
                Padding = new Thickness(10),
                Children = { messageLabel, entry, buttons }
            };
        }

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as InputDialogViewModel)?.OnBackButtonPressed();
            // True keeps the platform from popping the page.
            return true;
        }

        class BoolToClearButtonVisibility : IValueConverter
        {
            /// <summary>
            /// True gives a clear button while editing; false, null or a non-bool value gives none.
            /// </summary>
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
                => value is bool b && b ? ClearButtonVisibility.WhileEditing : ClearButtonVisibility.Never;

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
                => throw new System.NotSupportedException();
        }

        class BoolToKeyboard : IValueConverter
        {
            /// <summary>
            /// True gives the numeric keyboard; any other value gives the default one.
            /// </summary>
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
                => value is bool b && b ? Keyboard.Numeric : Keyboard.Default;

            /// <summary>
            /// These bindings only flow to the entry, so no value is converted back.
            /// </summary>
            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
                => throw new System.NotSupportedException();
        }
    }
}
