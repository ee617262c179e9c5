/*
 * Builds the sales-order set page in code, binding every control by path to its auto-wired view
 * model. Selection handlers clear the other list's selection unless the view model is editing, and
 * the back button is handed to the view model.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using JalvoVan.Behaviors;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace JalvoVan.Views
{
    [DesignTimeVisible(false)]
    public partial class SalesOrderSPSetView : ContentPage
    {
        /// <summary>
        /// Set to this page during InitializeComponent so the selection handlers can call
        /// FindByName on it.
        /// </summary>
        SalesOrderSPSetView _SalesOrderSPSetView;

        public SalesOrderSPSetView()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("_SalesOrderSPSetView", this);
            if (StyleId == null) StyleId = "_SalesOrderSPSetView";
            _SalesOrderSPSetView = this;

            Resources = new ResourceDictionary();
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);
            SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
            this.SetBinding(Page.TitleProperty, "Title");

            var mainGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(48) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(52) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Header: quantity, keypad toggle, name and confirmation
            var headerGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            Grid.SetRow(headerGrid, 0);
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(32) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(32) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(96) });
            var headerTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            headerTap.SetBinding(TapGestureRecognizer.CommandProperty, "ToggleMaxVisibilityCommand");
            headerGrid.GestureRecognizers.Add(headerTap);

            var qtyLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.End,
                Margin = new Thickness(0, 0, 4, 0),
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetColumn(qtyLabel, 0);
            qtyLabel.SetBinding(Label.TextProperty, "Data.ParentSalesOrderDetail.Qty");
            headerGrid.Children.Add(qtyLabel);

            var setQtyButton = new Button
            {
                ImageSource = "ic_dialpad_grey_50_18dp",
                Margin = new Thickness(4),
                Opacity = 0.5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CornerRadius = 0
            };
            Grid.SetColumn(setQtyButton, 1);
            setQtyButton.SetBinding(Button.CommandProperty, "SetQtyCommand");
            headerGrid.Children.Add(setQtyButton);

            var nameLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(8, 0, 0, 0),
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetColumn(nameLabel, 2);
            nameLabel.SetBinding(Label.TextProperty, "Data.ParentSalesOrderDetail.Name");
            headerGrid.Children.Add(nameLabel);

            var okButton = new Button
            {
                ImageSource = "ic_check_white_36dp",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = (Color)Application.Current.Resources["OkGreenColor"],
                Margin = new Thickness(3)
            };
            Grid.SetColumn(okButton, 3);
            okButton.SetBinding(Button.CommandProperty, "OkCommand");
            headerGrid.Children.Add(okButton);

            mainGrid.Children.Add(headerGrid);

            // Chosen items and their actions
            var orderGrid = new Grid { BackgroundColor = Color.WhiteSmoke, RowSpacing = 1, ColumnSpacing = 1 };
            Grid.SetRow(orderGrid, 1);
            orderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            orderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(48) });

            var salesOrderItemsList = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                SeparatorVisibility = SeparatorVisibility.None,
                RowHeight = 24,
                SelectionMode = ListViewSelectionMode.Single,
                ItemTemplate = new DataTemplate(LoadSalesOrderItemTemplate)
            };
            Grid.SetColumn(salesOrderItemsList, 0);
            salesOrderItemsList.SetBinding(ListView.ItemsSourceProperty, "SalesOrderItems");
            salesOrderItemsList.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedSalesOrderItem", BindingMode.TwoWay));
            salesOrderItemsList.ItemSelected += ListView_ItemSelected;
            orderGrid.Children.Add(salesOrderItemsList);

            var actionGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                BackgroundColor = (Color)Application.Current.Resources["DefaultButtonClassBackgroundColor"]
            };
            Grid.SetColumn(actionGrid, 1);
            for (int row = 0; row < 6; row++)
            {
                actionGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(46) });
            }
            actionGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            Button CreateActionButton(int row, string commandPath, string image)
            {
                var button = new Button { CornerRadius = 0, Margin = new Thickness(0), ImageSource = image };
                Grid.SetRow(button, row);
                button.SetBinding(Button.CommandProperty, commandPath);
                button.SetBinding(Button.CommandParameterProperty, "SelectedSalesOrderItem");
                return button;
            }

            actionGrid.Children.Add(CreateActionButton(0, "AddSalesOrderDetailCommand", "ic_exposure_plus_1_white_36dp.png"));
            actionGrid.Children.Add(CreateActionButton(1, "RemoveSalesOrderDetailCommand", "ic_exposure_neg_1_white_36dp.png"));
            actionGrid.Children.Add(CreateActionButton(2, "EditAdjectivesCommand", "ic_insert_comment_white_36dp.png"));

            var previousLevelButton = CreateActionButton(3, "MoveToPreviousLevelCommand", "ic_vertical_align_top_white_36dp.png");
            previousLevelButton.SetBinding(VisualElement.IsVisibleProperty, "IsMaxVisibility");
            actionGrid.Children.Add(previousLevelButton);

            var nextLevelButton = CreateActionButton(4, "MoveToNextLevelCommand", "ic_vertical_align_bottom_white_36dp.png");
            nextLevelButton.SetBinding(VisualElement.IsVisibleProperty, "IsMaxVisibility");
            actionGrid.Children.Add(nextLevelButton);

            orderGrid.Children.Add(actionGrid);
            mainGrid.Children.Add(orderGrid);

            // Handle that toggles the keypad
            var numPadHandle = new BoxView
            {
                WidthRequest = 20,
                HeightRequest = 40,
                BackgroundColor = Color.Silver,
                Opacity = 0.3,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 0, 54),
                CornerRadius = new CornerRadius(0, 10, 0, 10)
            };
            Grid.SetRow(numPadHandle, 1);
            var numPadTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            numPadTap.SetBinding(TapGestureRecognizer.CommandProperty, "ToggleShowNumPan");
            numPadHandle.GestureRecognizers.Add(numPadTap);
            mainGrid.Children.Add(numPadHandle);

            var valueLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                Margin = new Thickness(0, 0, 0, 54)
            };
            Grid.SetRow(valueLabel, 1);
            valueLabel.SetBinding(Label.TextProperty, "Value");
            mainGrid.Children.Add(valueLabel);

            // Digit keypad
            var numPadGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0)
            };
            Grid.SetRow(numPadGrid, 2);
            numPadGrid.SetBinding(VisualElement.IsVisibleProperty, "IsNumPanVisible");
            numPadGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

            var digitsGrid = new Grid { ColumnSpacing = 0 };
            Grid.SetRow(digitsGrid, 0);
            for (int digit = 0; digit < 10; digit++)
            {
                digitsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }
            for (int digit = 0; digit < 10; digit++)
            {
                string text = digit.ToString();
                var digitButton = new Button
                {
                    Text = text,
                    CommandParameter = text,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                    FontAttributes = FontAttributes.Bold,
                    CornerRadius = 0
                };
                Grid.SetColumn(digitButton, digit);
                digitButton.SetBinding(Button.CommandProperty, "CharCommand");
                digitsGrid.Children.Add(digitButton);
            }
            numPadGrid.Children.Add(digitsGrid);
            mainGrid.Children.Add(numPadGrid);

            // Product pages
            var productPagesView = new CollectionView
            {
                BackgroundColor = Color.White,
                IsEnabled = true,
                SelectionMode = SelectionMode.Single,
                ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal),
                ItemTemplate = new DataTemplate(LoadProductPageTemplate)
            };
            productPagesView.SetBinding(CollectionView.ItemsSourceProperty, "ProductPages");
            productPagesView.SetBinding(CollectionView.SelectedItemProperty, "CurrentProductPage");
            productPagesView.SelectionChanged += CollectionView_SelectionChanged;
            Grid.SetRow(productPagesView, 3);

            var commonStates = new VisualStateGroup { Name = "CommonStates" };
            commonStates.States.Add(new VisualState { Name = "Normal" });
            var selectedState = new VisualState { Name = "Selected" };
            selectedState.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.LightSkyBlue });
            commonStates.States.Add(selectedState);
            var visualStateGroups = new VisualStateGroupList();
            visualStateGroups.Add(commonStates);
            var gridStyle = new Style(typeof(Grid));
            gridStyle.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = visualStateGroups });
            productPagesView.Resources.Add(gridStyle);

            mainGrid.Children.Add(productPagesView);

            // Products of the current page
            var productItemsList = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                SeparatorVisibility = SeparatorVisibility.None,
                RowHeight = 40,
                SelectionMode = ListViewSelectionMode.Single,
                Margin = new Thickness(4),
                HeightRequest = 340,
                ItemTemplate = new DataTemplate(LoadProductItemHolderTemplate)
            };
            Grid.SetRow(productItemsList, 4);
            productItemsList.SetBinding(ListView.ItemsSourceProperty, "ProductItemHolders");
            productItemsList.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedProductItemHolder", BindingMode.TwoWay));
            productItemsList.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsMaxVisibility", converter: (IValueConverter)Application.Current.Resources["InverseBoolConverter"]));
            productItemsList.ItemSelected += ListView_ItemSelected;
            var itemSelectedBehavior = new EventToCommandBehavior { EventName = "ItemSelected" };
            itemSelectedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "ProductItemHolderSelectedCommand");
            productItemsList.Behaviors.Add(itemSelectedBehavior);
            mainGrid.Children.Add(productItemsList);

            Content = mainGrid;
        }

        protected override bool OnBackButtonPressed()
        {
            (BindingContext as SalesOrderSPSetViewModel)?.OnBackButtonPressed();
            // Returning true stops the default back navigation, leaving the decision to the view
            // model.
            return true;
        }

        async void CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection below raises this event again, with nothing selected.
            if (e.CurrentSelection.Count == 0) return;
            // While the view model is editing, selections are left as they are.
            if(((SalesOrderSPSetViewModel)this.BindingContext).IsEditing) return;

            CollectionView collectionView = sender as CollectionView;
            collectionView.SelectedItems.Clear();
            
            ListView listView = (ListView)_SalesOrderSPSetView.FindByName("listView");
            // FindByName returns null for an unregistered name, hence the check.
            if (listView != null)
                listView.SelectedItem = null;

            await Task.Delay(200);
        }

        async void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if(((SalesOrderSPSetViewModel)this.BindingContext).IsEditing) return;
            
            ListView listView = sender as ListView;

            CollectionView collectionView = (CollectionView)_SalesOrderSPSetView.FindByName("collectionView");
            if (collectionView != null)
                collectionView.SelectedItem = null;

            await Task.Delay(200);
        }
    }
}
