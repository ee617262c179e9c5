/*
 * Builds in code a page with a message, a list of choices and a cancel button, all bound by
 * property name to a ChoiceDialogViewModel set as the binding context. A tap on a row runs the
 * view model's ChoiceSelectedCommand with the tapped item. The cancel button and the device back
 * button also go to the view model. Each row's background comes from the choice's BackColor string
 * through the nested converter.
 */
using JalvoVan.ViewModels.Dialogs;
using Xamarin.Forms;

namespace JalvoVan.Views.Dialogs
{
    /// <summary>
    /// View of ChoiceDialogViewModel: the message and the list of choices; a tap answers.
    /// </summary>
    public class ChoiceDialogView : ContentPage
    {
        public ChoiceDialogView()
        {
            this.SetBinding(TitleProperty, "Title");

            var messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, 20, 0, 10) };
            messageLabel.SetBinding(Label.TextProperty, "Message");

            // Each row is a 36-unit image and a name; BackColor goes through NameToColor, so a
            // choice with no colour keeps the default background.
            var listView = new ListView
            {
                ItemTemplate = new DataTemplate(() =>
                {
                    var image = new Image { WidthRequest = 36, HeightRequest = 36 };
                    image.SetBinding(Image.SourceProperty, "ImageSource");
                    var name = new Label { VerticalTextAlignment = TextAlignment.Center };
                    name.SetBinding(Label.TextProperty, "Name");
                    var row = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(10, 5), Children = { image, name } };
                    row.SetBinding(BackgroundColorProperty, new Binding("BackColor", converter: new NameToColor()));
                    return new ViewCell { View = row };
                })
            };
            listView.SetBinding(ListView.ItemsSourceProperty, "Choices");
            // OneWay: the view model's SelectedChoice marks a row, but selecting in the list does
            // not write back; the tap handler below gives the answer instead.
            listView.SetBinding(ListView.SelectedItemProperty, "SelectedChoice", BindingMode.OneWay);
            // ItemTapped fires on every tap, even on the row already selected; if there is no
            // ChoiceDialogViewModel or the command refuses the item, nothing happens.
            listView.ItemTapped += (sender, e) =>
            {
                var command = (BindingContext as ChoiceDialogViewModel)?.ChoiceSelectedCommand;
                if (command != null && command.CanExecute(e.Item))
                    command.Execute(e.Item);
            };

            var cancelButton = new Button { Text = "Annuler" };
            cancelButton.SetBinding(Button.CommandProperty, "CancelCommand");

            var layout = new Grid { Padding = new Thickness(10) };
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The list row is Star, so it takes the space left between the message and the button,
            // which both stay on screen.
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            layout.Children.Add(messageLabel, 0, 0);
            layout.Children.Add(listView, 0, 1);
            layout.Children.Add(cancelButton, 0, 2);
            Content = layout;
        }

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as ChoiceDialogViewModel)?.OnBackButtonPressed();
            // Returning true keeps the platform from popping the page itself.
            return true;
        }

        /// <summary>
        /// ChoiceItem.BackColor is a colour name or hex code; none gives the default background.
        /// </summary>
        class NameToColor : IValueConverter
        {
            /// <summary>
            /// Null, empty or non-string values give Color.Default; other strings go through
            /// ColorTypeConverter, for example "Red" or "#FF0000".
            /// </summary>
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
                => string.IsNullOrEmpty(value as string) ? Color.Default : new ColorTypeConverter().ConvertFromInvariantString((string)value);

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
                => throw new System.NotSupportedException();
        }
    }
}
