using System;
using System.ComponentModel;
using Brimera.Objects;
using JalvoVan.Services.Dialog;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using JalvoVan.Views.Templates;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class SalesOrderMainView : ContentPage
    {
        private readonly DataTemplate _salesOrderSpecialOfferTemplate;

        private readonly DataTemplate _productPageTemplate;

        /// <summary>
        /// Templates are built once here, then given to the order list (one per kind of row,
        /// SalesOrderItemTemplateSelector) and to the product page strip.
        /// </summary>
        public SalesOrderMainView()
        {
            InitializeComponent();

            // DataTemplates
            _salesOrderSpecialOfferTemplate = new DataTemplate(() => {
                // Declare controls
                Grid layout = new Grid { ColumnSpacing = 0, Padding = new Thickness(0, 0, 2, 0) };
                // Fixed widths 52, *, 80 and 16 line rows up with the list columns; the 80 column
                // matches the order-number header width.
                layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(52) });
                layout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
                layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16) });

                // Despite its name, this label shows the offer name, indented 36 past the 52
                // column.
                Label qty = new Label
                {
                    Margin = new Thickness(36, 0, 0, 0),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                Grid.SetColumn(qty, 1);
                qty.SetBinding(Label.TextProperty, "SalesOrderDetailSpecialOffer.Name");
                layout.Children.Add(qty);

                Label total = new Label
                {
                    HorizontalTextAlignment = TextAlignment.End
                };
                Grid.SetColumn(total, 2);
                // Discount shows with two decimals, e.g. 5 becomes "5.00".
                total.SetBinding(Label.TextProperty, "SalesOrderDetailSpecialOffer.DiscountValue", stringFormat: "{0:0.00}");
                layout.Children.Add(total);

                // Return an assembled ViewCell.
                return new ViewCell { View = layout };
            });
            _productPageTemplate = new DataTemplate(() => {
                // Declare controls
                Grid layout = new Grid();
                Frame frame = new Frame { Padding = new Thickness(0, 0, 0, 0), Margin = new Thickness(0), CornerRadius = 10 };
                // Colours bind to the item's BackColor and ForeColor, so each tile takes its
                // colours from its own data.
                layout.SetBinding(VisualElement.BackgroundColorProperty, "BackColor");

                Label name = new Label { HorizontalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, 0, 0, 0), LineBreakMode = LineBreakMode.CharacterWrap, WidthRequest = 94 };
                name.SetBinding(Label.TextProperty, "Name");
                name.SetBinding(Label.TextColorProperty, "ForeColor");

                TapGestureRecognizer tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                // The source is the page itself, so the command resolves through the page's
                // BindingContext rather than the tile's item; CommandParameter "." passes the
                // tapped item.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ProductPageTouchedCommand", source: this));
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                name.GestureRecognizers.Add(tap);

                layout.Children.Add(name);
                frame.Content = layout;
                // Return the assembled frame.
                return frame;
            });

            // Row templates of the order list, one per kind of row.
            var selector = (SalesOrderItemTemplateSelector)Resources["SalesOrderItemTemplateSelector"];
            selector.SalesOrderDetailTemplate = CreateSalesOrderDetailTemplate();
            selector.SalesOrderDetailLevelTemplate = CreateSalesOrderDetailLevelTemplate();
            selector.SalesOrderLineTemplate = new DataTemplate(CreateSalesOrderLineCell);
            selector.SalesOrderDetailItemTemplate = SalesOrderDetailItemTemplate;
            selector.SalesOrderDetailSpecialOfferTemplate = _salesOrderSpecialOfferTemplate;
            // Product page tiles, then paging, options and send buttons under the product grid.
            BindableLayout.SetItemTemplate(_ProductPagesLayout, _productPageTemplate);
            _SalesOrderView.Children.Add(CreateProductPageSection());
        }

        /// <summary>
        /// Shows the text of a tapped notification (MainActivity.OnNewIntent); an intent without a
        /// text shows nothing.
        /// </summary>
        public void AddMessage(string message)
        {
            if (!string.IsNullOrEmpty(message))
                ViewModelLocator.Resolve<IDialogService>().ShowToastAsync(message, EToastDuration.Long);
        }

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

        /// <summary>
        /// Tapping a line runs the line's own Command with a null parameter; items that are not
        /// SalesOrderDetailViewModelBase are ignored.
        /// </summary>
        private void PostItemsListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is SalesOrderDetailViewModelBase)
            {
                var item = (SalesOrderDetailViewModelBase)e.Item;
                item.Command?.Execute(null);
            }
        }

        /// <summary>
        /// Row of a plain detail item; each cell built by the template gets a fresh set of seven
        /// context actions.
        /// </summary>
        private DataTemplate CreateSalesOrderDetailTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = new ViewCell();
                cell.ContextActions.Add(CreateContextAction("Qté", "ic_dialpad_white_36dp", "BindingContext.ChangeQtySalesOrderDetailCommand"));
                cell.ContextActions.Add(CreateContextAction("Delete", "ic_delete_white_36dp", "BindingContext.DeleteSalesOrderDetailCommand"));
                cell.ContextActions.Add(CreateContextAction("Enlever une quantité", "ic_exposure_neg_1_white_36dp", "BindingContext.RemoveSalesOrderDetailCommand"));
                cell.ContextActions.Add(CreateContextAction("Niveau -1", "ic_vertical_align_top_white_36dp", "BindingContext.MoveToPreviousLevelCommand"));
                cell.ContextActions.Add(CreateContextAction("Niveau +1", "ic_vertical_align_bottom_white_36dp", "BindingContext.MoveToNextLevelCommand"));
                cell.ContextActions.Add(CreateContextAction("Modifier/Suppléments", "ic_edit_white_36dp", "BindingContext.EditSideDishSalesOrderDetailCommand"));
                cell.ContextActions.Add(CreateContextAction("Commentaires", "ic_insert_comment_white_36dp", "BindingContext.EditAdjectivesCommand"));
                cell.View = new OrderItemTemplate();
                return cell;
            });
        }

        /// <summary>
        /// Builds one order-line row: a 52/star/80/16 grid holding quantity, name, total and
        /// send-status dot, plus eight context actions bound to page commands.
        /// </summary>
        private ViewCell CreateSalesOrderLineCell()
        {
            var cell = new ViewCell();

            // Menu order here is the order the actions appear when the row is opened.
            cell.ContextActions.Add(CreateContextAction("Qté", "ic_dialpad_white_36dp", "BindingContext.ChangeQtySalesOrderDetailCommand"));
            cell.ContextActions.Add(CreateContextAction("Delete", "ic_delete_white_36dp", "BindingContext.DeleteSalesOrderDetailCommand"));
            cell.ContextActions.Add(CreateContextAction("Enlever une quantité", "ic_exposure_neg_1_white_36dp", "BindingContext.RemoveSalesOrderDetailCommand"));
            cell.ContextActions.Add(CreateContextAction("Reclamer", "ic_send_white_36dp", "BindingContext.SalesOrderDetailSendAndContinueCommand"));
            cell.ContextActions.Add(CreateContextAction("Niveau -1", "ic_vertical_align_top_white_36dp", "BindingContext.MoveToPreviousLevelCommand"));
            cell.ContextActions.Add(CreateContextAction("Niveau +1", "ic_vertical_align_bottom_white_36dp", "BindingContext.MoveToNextLevelCommand"));
            cell.ContextActions.Add(CreateContextAction("Modifier/Suppléments", "ic_edit_white_36dp", "BindingContext.EditSideDishSalesOrderDetailCommand"));
            cell.ContextActions.Add(CreateContextAction("Commentaires", "ic_insert_comment_white_36dp", "BindingContext.EditAdjectivesCommand"));

            var grid = new Grid
            {
                Padding = new Thickness(0, 0, 2, 0),
                ColumnSpacing = 0
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(52) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16) });

            var qtyLabel = new Label
            {
                Margin = new Thickness(0, 0, 12, 0),
                HorizontalTextAlignment = TextAlignment.End
            };
            Grid.SetColumn(qtyLabel, 0);
            qtyLabel.SetBinding(Label.TextProperty, "SalesOrderLine.Qty");
            grid.Children.Add(qtyLabel);

            // The status dot shares column 0 with the quantity; End alignment pushes it right,
            // into the 12-unit margin left by the quantity label.
            var statusBox = CreateStatusDot();
            Grid.SetColumn(statusBox, 0);
            statusBox.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("Status", converter: FindConverter("SalesOrderDetailStatusToColorConverter")));
            grid.Children.Add(statusBox);

            var nameLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation
            };
            Grid.SetColumn(nameLabel, 1);
            nameLabel.SetBinding(Label.TextProperty, "SalesOrderLine.Name");
            grid.Children.Add(nameLabel);

            var setDetailLabel = new Label
            {
                Text = "M",
                LineBreakMode = LineBreakMode.TailTruncation
            };
            // The set-menu mark also sits in column 0, overlapping the quantity; it shows only
            // when IsSetDetailElement is true.
            Grid.SetColumn(setDetailLabel, 0);
            setDetailLabel.SetBinding(VisualElement.IsVisibleProperty, "IsSetDetailElement");
            grid.Children.Add(setDetailLabel);

            var totalLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.End
            };
            Grid.SetColumn(totalLabel, 2);
            totalLabel.SetBinding(Label.TextProperty, "SalesOrderLine.TotalDueString");
            grid.Children.Add(totalLabel);

            var sendStatusBox = CreateStatusDot();
            Grid.SetColumn(sendStatusBox, 3);
            sendStatusBox.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("SendStatus", BindingMode.OneWay, FindConverter("SendStatusToColorConverter")));
            grid.Children.Add(sendStatusBox);

            cell.View = grid;
            return cell;
        }

        private MenuItem CreateContextAction(string text, string icon, string commandPath)
        {
            var menuItem = new MenuItem
            {
                Text = text,
                IsDestructive = true,
                IconImageSource = icon
            };
            // The parameter binds to the cell's own item, so every command receives the order line
            // that was swiped, not the page's view model.
            menuItem.SetBinding(MenuItem.CommandParameterProperty, ".");
            // The command path is resolved against _SalesOrderView rather than the cell, because
            // the cell's binding context is the line item and has no such commands.
            menuItem.SetBinding(MenuItem.CommandProperty, new Binding(commandPath, source: _SalesOrderView));
            return menuItem;
        }

        private static BoxView CreateStatusDot()
        {
            return new BoxView
            {
                WidthRequest = 8,
                HeightRequest = 8,
                Margin = new Thickness(2),
                CornerRadius = new CornerRadius(25),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
        }

        /// <summary>
        /// The page's own resources take precedence; otherwise the application resources are used,
        /// where indexing throws if the key is absent. A found value that is not an IValueConverter
        /// makes the cast throw.
        /// </summary>
        private IValueConverter FindConverter(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (IValueConverter)value;
            return (IValueConverter)Application.Current.Resources[key];
        }

        /// <summary>
        /// Builds the cell for one course-level row; each call of the template factory makes a
        /// fresh MenuItem, ViewCell and Grid, so no view is shared between rows.
        /// </summary>
        private DataTemplate CreateSalesOrderDetailLevelTemplate()
        {
            return new DataTemplate(() =>
            {
                var deleteItem = new MenuItem();
                // "." passes the row's own item as the parameter, so the command receives the line
                // being deleted.
                deleteItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
                deleteItem.SetBinding(MenuItem.CommandProperty,
                    new Binding("BindingContext.DeleteSalesOrderDetailCommand", source: this.FindByName<Element>("_SalesOrderView")));
                deleteItem.Text = "Delete";
                deleteItem.IsDestructive = true;
                deleteItem.IconImageSource = "ic_delete_white_36dp";

                var cell = new ViewCell();
                cell.ContextActions.Add(deleteItem);

                var grid = new Grid
                {
                    Padding = new Thickness(0, 0, 2, 0),
                    ColumnSpacing = 0
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(52) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16) });

                var levelLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    BackgroundColor = Color.LightGray,
                    Margin = new Thickness(2, 2, 0, 2)
                };
                Grid.SetColumn(levelLabel, 0);
                // Spanning all four columns makes the grey band cover the full row width.
                Grid.SetColumnSpan(levelLabel, 4);
                levelLabel.SetBinding(Label.TextProperty,
                    new Binding("SalesOrderDetailLevel.Level", converter: (IValueConverter)FindStaticResource("LevelToLevelNameConverter")));
                levelLabel.LineBreakMode = LineBreakMode.TailTruncation;
                levelLabel.HorizontalTextAlignment = TextAlignment.Center;
                grid.Children.Add(levelLabel);

                cell.View = grid;
                return cell;
            });
        }

        /// <summary>
        /// Page resources take precedence over application resources; a missing key throws rather
        /// than returning null.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new InvalidOperationException($"StaticResource not found for key {key}");
        }

        /// <summary>
        /// A new DataTemplate is created on each read of this property.
        /// </summary>
        private DataTemplate SalesOrderDetailItemTemplate => new DataTemplate(CreateSalesOrderDetailItemCell);

        /// <summary>
        /// Builds one detail-item row (a line inside a line): four columns of 52, star, 80 and 16
        /// units, so the name column takes what the fixed 148 units leave.
        /// </summary>
        private object CreateSalesOrderDetailItemCell()
        {
            var cell = new ViewCell();

            cell.ContextActions.Add(CreateContextAction("Enlever une quantité", "ic_exposure_neg_1_white_36dp", "BindingContext.RemoveSalesOrderDetailCommand"));
            cell.ContextActions.Add(CreateContextAction("Modifier/Suppléments", "ic_edit_white_36dp", "BindingContext.EditSideDishSalesOrderDetailCommand"));
            cell.ContextActions.Add(CreateContextAction("Commentaires", "ic_insert_comment_white_36dp", "BindingContext.EditAdjectivesCommand"));

            var grid = new Grid
            {
                Padding = new Thickness(0, 0, 2, 0),
                ColumnSpacing = 0
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(52) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16) });

            var setLabel = new Label
            {
                Margin = new Thickness(6, 0, 12, 0),
                Text = "M",
                HorizontalTextAlignment = TextAlignment.Start
            };
            setLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSetDetailElement"));
            Grid.SetColumn(setLabel, 0);
            grid.Children.Add(setLabel);

            // The status dot shares column 0 with the "M" label; End alignment keeps it at the
            // right edge, clear of the label's start-aligned text.
            var statusDot = CreateStatusDot(0);
            statusDot.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("Status", converter: (IValueConverter)FindResource("SalesOrderDetailStatusToColorConverter")));
            grid.Children.Add(statusDot);

            var nameLabel = new Label
            {
                Margin = new Thickness(6, 0, 0, 0),
                LineBreakMode = LineBreakMode.TailTruncation
            };
            nameLabel.SetBinding(Label.TextProperty, new Binding("SalesOrderDetailItem.DisplayName"));
            Grid.SetColumn(nameLabel, 1);
            grid.Children.Add(nameLabel);

            var totalLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.End
            };
            totalLabel.SetBinding(Label.TextProperty, new Binding("SalesOrderDetailItem.TotalDueString"));
            Grid.SetColumn(totalLabel, 2);
            grid.Children.Add(totalLabel);

            // Column 3 is only 16 wide, which fits the 8-unit dot plus its 2-unit margin on each
            // side.
            var sendStatusDot = CreateStatusDot(3);
            sendStatusDot.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("SendStatus", BindingMode.OneWay, (IValueConverter)FindResource("SendStatusToColorConverter")));
            grid.Children.Add(sendStatusDot);

            cell.View = grid;
            return cell;
        }

        private static BoxView CreateStatusDot(int column)
        {
            var dot = new BoxView
            {
                WidthRequest = 8,
                HeightRequest = 8,
                Margin = new Thickness(2),
                CornerRadius = new CornerRadius(25),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(dot, column);
            return dot;
        }

        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // Falls back to application resources when the page lacks the key; the indexer there
            // throws if the key is missing everywhere.
            return Application.Current.Resources[key];
        }
    }
}
