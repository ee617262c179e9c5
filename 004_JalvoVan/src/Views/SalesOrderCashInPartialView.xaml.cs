/*
 * Builds the cash-in page's controls in code and binds each one by property name to whatever
 * object is the page's BindingContext. The header shows the title and running totals, and below it
 * sit the list of recorded payments, the entered value with a backspace button, and a numeric
 * keypad whose keys all send characters through CharCommand. A payment-type list follows, wired to
 * PaymentTypeSelectedCommand, and then a summary of tips, amount received and money back. Nothing
 * here holds state: every figure and action lives behind the bound paths.
 */
using JalvoVan.Behaviors;
using JalvoVan.ViewModels;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    public partial class SalesOrderCashInPartialView : ContentPage
    {
        /// <summary>
        /// Must run after Resources contains "LoadDataTemplate", because the dictionary indexer
        /// throws if that key is missing. It replaces the page's Content with a newly built tree.
        /// </summary>
        private void BuildLayout()
        {
            var cancelButton = new Button { Text = "X" };
            cancelButton.SetBinding(Button.CommandProperty, "CancelCommand");

            var titleLabel = new Label();
            titleLabel.SetBinding(Label.TextProperty, "Title");

            var targetTotalLabel = new Label();
            targetTotalLabel.SetBinding(Label.TextProperty, "Data.TargetTotalPayment");

            var totalReceivedLabel = new Label();
            totalReceivedLabel.SetBinding(Label.TextProperty, "TotalReceived");

            var totalRemainingLabel = new Label();
            totalRemainingLabel.SetBinding(Label.TextProperty, "TotalRemaining");

            // The rows are ViewCells (the page's LoadDataTemplate, with its Delete context action),
            // so the list is a ListView.
            var paymentsView = new ListView { SelectionMode = ListViewSelectionMode.Single, ItemTemplate = (DataTemplate)Resources["LoadDataTemplate"] };
            paymentsView.SetBinding(ListView.ItemsSourceProperty, "SalesOrderPayments");
            paymentsView.SetBinding(ListView.SelectedItemProperty, "SelectedSalesOrderPayment");

            var valueLabel = new Label();
            valueLabel.SetBinding(Label.TextProperty, "Value");

            var backSpaceButton = new Button { Text = "⌫" };
            backSpaceButton.SetBinding(Button.CommandProperty, "BackSpaceCharCommand");

            var keypad = new Grid();
            // The keys are listed in reading order, three per row, so their index alone fixes
            // where each one goes in the grid.
            var keys = new[] { "7", "8", "9", "4", "5", "6", "1", "2", "3", "0", "00", "000" };
            for (int i = 0; i < keys.Length; i++)
            {
                var keyButton = new Button { Text = keys[i], CommandParameter = keys[i] };
                keyButton.SetBinding(Button.CommandProperty, "CharCommand");
                // Column is i % 3 and row is i / 3. For example, "0" at i = 9 goes to column 0,
                // row 3, and "000" at i = 11 goes to column 2, row 3.
                keypad.Children.Add(keyButton, i % 3, i / 3);
            }

            var toggleSignButton = new Button { Text = "+/-" };
            toggleSignButton.SetBinding(Button.CommandProperty, "ToggleSignCommand");
            // Row 4 sits below the twelve digit keys. It holds the sign toggle and the two
            // decimal-separator keys.
            keypad.Children.Add(toggleSignButton, 0, 4);

            var decimalButton = new Button();
            decimalButton.SetBinding(Button.CommandProperty, "CharCommand");
            decimalButton.SetBinding(Button.TextProperty, "DecimalSeparator");
            // The parameter is bound to this button's own Text, which comes from DecimalSeparator.
            // CharCommand therefore receives the current separator string, not a fixed character.
            decimalButton.SetBinding(Button.CommandParameterProperty, new Binding("Text", source: decimalButton));
            keypad.Children.Add(decimalButton, 1, 4);

            var secondDecimalButton = new Button();
            secondDecimalButton.SetBinding(Button.CommandProperty, "CharCommand");
            secondDecimalButton.SetBinding(Button.TextProperty, "DecimalSeparator");
            // Set up the same way as the previous key, but placed in column 2.
            secondDecimalButton.SetBinding(Button.CommandParameterProperty, new Binding("Text", source: secondDecimalButton));
            keypad.Children.Add(secondDecimalButton, 2, 4);

            var paymentTypesView = new ListView { SelectionMode = ListViewSelectionMode.Single, ItemTemplate = CreateDataTemplateForPaymentType() };
            paymentTypesView.SetBinding(ListView.ItemsSourceProperty, "PaymentTypes");
            paymentTypesView.SetBinding(ListView.SelectedItemProperty, "SelectedPaymentType");
            // The selected payment type is written to SelectedPaymentType by the selection
            // binding, and PaymentTypeSelectedCommand is also run when the selection changes
            // (ItemSelected, with the event's arguments as parameter).
            var paymentTypeSelectedBehavior = new EventToCommandBehavior { EventName = "ItemSelected" };
            paymentTypeSelectedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PaymentTypeSelectedCommand");
            paymentTypesView.Behaviors.Add(paymentTypeSelectedBehavior);

            var closeButton = new Button { Text = "X" };
            // Only its visibility is bound; the button gets no command here.
            closeButton.SetBinding(VisualElement.IsVisibleProperty, "IsCloseVisible");

            var summaryTitleLabel = new Label();
            // The summary shows Title and the target total again using new labels, because each
            // view can have only one parent in the tree.
            summaryTitleLabel.SetBinding(Label.TextProperty, "Title");

            var summaryTargetTotalLabel = new Label();
            summaryTargetTotalLabel.SetBinding(Label.TextProperty, "Data.TargetTotalPayment");

            var totalTipsLabel = new Label();
            totalTipsLabel.SetBinding(Label.TextProperty, "TotalTips");
            // IsTipVisible controls both this label and the separator below, so the two appear and
            // disappear together.
            totalTipsLabel.SetBinding(VisualElement.IsVisibleProperty, "IsTipVisible");

            var summaryTotalReceivedLabel = new Label();
            summaryTotalReceivedLabel.SetBinding(Label.TextProperty, "TotalReceived");

            var moneyBackLabel = new Label();
            moneyBackLabel.SetBinding(Label.TextProperty, "FinalMoneyBackValue");

            var tipSeparator = new BoxView { HeightRequest = 1 };
            tipSeparator.SetBinding(VisualElement.IsVisibleProperty, "IsTipVisible");

            // The StackLayout shows its children top to bottom in this order, and the ScrollView
            // lets the whole page scroll when it is taller than the screen.
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        cancelButton,
                        titleLabel,
                        targetTotalLabel,
                        totalReceivedLabel,
                        totalRemainingLabel,
                        paymentsView,
                        valueLabel,
                        backSpaceButton,
                        keypad,
                        paymentTypesView,
                        closeButton,
                        summaryTitleLabel,
                        summaryTargetTotalLabel,
                        totalTipsLabel,
                        summaryTotalReceivedLabel,
                        moneyBackLabel,
                        tipSeparator
                    }
                }
            };
        }
    }
}
