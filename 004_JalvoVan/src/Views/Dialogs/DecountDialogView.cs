/*
 * Builds in code a yes/no page for DecountDialogViewModel: a title, a message, a large label bound
 * to RemainingSeconds, and two buttons bound to OkCommand and CancelCommand. The device back
 * button is handed to the view model too.
 */
using JalvoVan.ViewModels.Dialogs;
using Xamarin.Forms;

namespace JalvoVan.Views.Dialogs
{
    /// <summary>
    /// View of DecountDialogViewModel: the question, the seconds left, Yes and No.
    /// </summary>
    public class DecountDialogView : ContentPage
    {
        public DecountDialogView()
        {
            this.SetBinding(TitleProperty, "Title");

            var messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, 20, 0, 10) };
            messageLabel.SetBinding(Label.TextProperty, "Message");

            // Shows RemainingSeconds in a size-32 font; the text follows each change notification
            // for that property.
            var secondsLabel = new Label { HorizontalTextAlignment = TextAlignment.Center, FontSize = 32 };
            secondsLabel.SetBinding(Label.TextProperty, "RemainingSeconds");

            var okButton = new Button { Text = "Oui" };
            okButton.SetBinding(Button.CommandProperty, "OkCommand");
            var cancelButton = new Button { Text = "Non" };
            cancelButton.SetBinding(Button.CommandProperty, "CancelCommand");

            // Two equal Star columns put Non on the left and Oui on the right.
            var buttons = new Grid();
            buttons.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            buttons.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            buttons.Children.Add(cancelButton, 0, 0);
            buttons.Children.Add(okButton, 1, 0);

            Content = new StackLayout
            {
                Padding = new Thickness(10),
                Children = { messageLabel, secondsLabel, buttons }
            };
        }

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as DecountDialogViewModel)?.OnBackButtonPressed();
            // True cancels the default back navigation, so the view model decides the answer.
            return true;
        }
    }
}
