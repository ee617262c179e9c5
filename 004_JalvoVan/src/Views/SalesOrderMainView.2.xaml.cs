using System.ComponentModel;
using Acr.UserDialogs;
using Brimera.Objects;
using Brimera.Objects.MasterDataObjects;
using JalvoVan.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class SalesOrderMainView : ContentPage
    {
        /// <summary>
        /// Builds the product paging, options and order-action controls entirely from string-path
        /// bindings against the page's BindingContext, so a renamed view-model property fails
        /// silently at runtime rather than at compile time.
        /// </summary>
        private View CreateProductPageSection()
        {
            // Each ContentView takes one product holder as its BindingContext, so its own bindings
            // resolve against that item rather than against the view model.
            var productItem92 = new ContentView();
            productItem92.SetBinding(BindingContextProperty, "ProductPageHolder.ProductItemHolder_9_2");

            var productItem93 = new ContentView();
            productItem93.SetBinding(BindingContextProperty, "ProductPageHolder.ProductItemHolder_9_3");

            var productItem94 = new ContentView();
            productItem94.SetBinding(BindingContextProperty, "ProductPageHolder.ProductItemHolder_9_4");

            var optionsButton = new Button();
            optionsButton.SetBinding(Button.CommandProperty, "OptionsCommand");

            var toggleMaxVisibilityButton = new Button();
            toggleMaxVisibilityButton.SetBinding(Button.CommandProperty, "ToggleMaxVisibilityCommand");

            var upPageButton = new Button();
            upPageButton.SetBinding(Button.CommandProperty, "UpPageCommand");

            var downPageButton = new Button();
            downPageButton.SetBinding(Button.CommandProperty, "DownPageCommand");

            var currentPageLabel = new Label();
            currentPageLabel.SetBinding(Label.TextProperty, "ProductPageHolder.CurrentPageNumber");

            var pageCountLabel = new Label();
            pageCountLabel.SetBinding(Label.TextProperty, "ProductPageHolder.PageCount");

            var leftProductPageButton = new Button();
            leftProductPageButton.SetBinding(IsVisibleProperty, "IsSwitchProductPageVisible");
            // The page-switch buttons can be shown yet disabled: IsSwitchProductPageVisible
            // controls visibility and IsMaxVisibility controls whether they respond.
            leftProductPageButton.SetBinding(IsEnabledProperty, "IsMaxVisibility");
            leftProductPageButton.SetBinding(Button.CommandProperty, "LeftProductPageCommand");

            var rightProductPageButton = new Button();
            rightProductPageButton.SetBinding(IsVisibleProperty, "IsSwitchProductPageVisible");
            rightProductPageButton.SetBinding(IsEnabledProperty, "IsMaxVisibility");
            rightProductPageButton.SetBinding(Button.CommandProperty, "RightProductPageCommand");

            // The background and the panel share IsOptionsVisible, so they always appear and
            // disappear together.
            var optionsBackground = new BoxView();
            optionsBackground.SetBinding(IsVisibleProperty, "IsOptionsVisible");

            var optionsPanel = new StackLayout();
            optionsPanel.SetBinding(IsVisibleProperty, "IsOptionsVisible");

            var closeOptionsGesture = new TapGestureRecognizer();
            // Tapping the background runs the same OptionsCommand as the options button, so that
            // command acts as a toggle that closes the panel from outside it.
            closeOptionsGesture.SetBinding(TapGestureRecognizer.CommandProperty, "OptionsCommand");
            optionsBackground.GestureRecognizers.Add(closeOptionsGesture);

            var createUserLoginLabel = new Label();
            createUserLoginLabel.SetBinding(Label.TextProperty, "SalesOrder.CreateUserLogin");

            var guestCountButton = new Button();
            guestCountButton.SetBinding(Button.CommandProperty, "SelectGuestCountCommand");

            var informationButton = new Button();
            informationButton.SetBinding(Button.CommandProperty, "SelectInformationCommand");

            var salesOrderNameButton = new Button();
            salesOrderNameButton.SetBinding(Button.CommandProperty, "SelectSalesOrderNameCommand");

            var priceTypeLabel = new Label();
            priceTypeLabel.SetBinding(Label.TextProperty, "CurrentPriceType");

            var priceTypeButton = new Button();
            // The parameter is bound before the command, so the button hands the price type it
            // currently shows to ChangePriceTypeCommand.
            priceTypeButton.SetBinding(Button.CommandParameterProperty, "CurrentPriceType");
            priceTypeButton.SetBinding(Button.CommandProperty, "ChangePriceTypeCommand");

            var otherOptionsButton = new Button();
            otherOptionsButton.SetBinding(Button.CommandProperty, "OtherOptionsCommand");

            var addLevelButton = new Button();
            addLevelButton.SetBinding(Button.CommandProperty, "AddLevelCommand");
            // The selected order line travels as the command parameter; when nothing is selected
            // the command receives null.
            addLevelButton.SetBinding(Button.CommandParameterProperty, "SelectedSalesOrderItem");

            var sendAndContinueButton = new Button();
            sendAndContinueButton.SetBinding(Button.CommandProperty, "SalesOrderSendAndContinueCommand");

            var sendLimButton = new Button();
            sendLimButton.SetBinding(IsVisibleProperty, "IsLIM");
            sendLimButton.SetBinding(Button.CommandProperty, "SalesOrderSendCommand");

            var sendButton = new Button();
            // The plain send button hides itself through a trigger while IsLIM is true, and the
            // separate LIM send button shows only when IsLIM is true, so exactly one of the two is
            // visible; both run the same SalesOrderSendCommand.
            var limTrigger = new DataTrigger(typeof(Button))
            {
                Binding = new Binding("IsLIM"),
                Value = true
            };
            limTrigger.Setters.Add(new Setter { Property = IsVisibleProperty, Value = false });
            sendButton.Triggers.Add(limTrigger);
            sendButton.SetBinding(Button.CommandProperty, "SalesOrderSendCommand");

            var printNoteButton = new Button();
            printNoteButton.SetBinding(Button.CommandProperty, "SalesOrderPrintNoteCommand");

            var holdButton = new Button();
            holdButton.SetBinding(Button.CommandProperty, "SalesOrderHoldCommand");

            optionsPanel.Children.Add(createUserLoginLabel);
            optionsPanel.Children.Add(guestCountButton);
            optionsPanel.Children.Add(informationButton);
            optionsPanel.Children.Add(salesOrderNameButton);
            optionsPanel.Children.Add(priceTypeLabel);
            optionsPanel.Children.Add(priceTypeButton);
            optionsPanel.Children.Add(otherOptionsButton);

            // The overlay and the indicator both follow IsBusy; IsRunning is bound as well so the
            // animation stops whenever the indicator is hidden.
            var busyOverlay = new BoxView();
            busyOverlay.SetBinding(IsVisibleProperty, "IsBusy");

            var busyIndicator = new ActivityIndicator();
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            busyIndicator.SetBinding(IsVisibleProperty, "IsBusy");

            var section = new StackLayout();
            section.Children.Add(productItem92);
            section.Children.Add(productItem93);
            section.Children.Add(productItem94);
            section.Children.Add(optionsButton);
            section.Children.Add(toggleMaxVisibilityButton);
            section.Children.Add(upPageButton);
            section.Children.Add(downPageButton);
            section.Children.Add(currentPageLabel);
            section.Children.Add(pageCountLabel);
            section.Children.Add(leftProductPageButton);
            section.Children.Add(rightProductPageButton);
            section.Children.Add(optionsBackground);
            section.Children.Add(optionsPanel);
            section.Children.Add(addLevelButton);
            section.Children.Add(sendAndContinueButton);
            section.Children.Add(sendLimButton);
            section.Children.Add(sendButton);
            section.Children.Add(printNoteButton);
            section.Children.Add(holdButton);
            // The busy views are added last so they come after every control in the section.
            section.Children.Add(busyOverlay);
            section.Children.Add(busyIndicator);
            return section;
        }
    }
}
