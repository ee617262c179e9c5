/*
 * Code-behind for a page that builds, in code after the XAML loads, the item templates of three
 * lists, and hands the hardware back button to its view model. Sales location tiles are labels
 * whose tap command is found through _View's binding context, and both item kinds in the second
 * list share one tile template through a selector.
 */
#pragma warning disable RECS0152 // Failed to understand some XAML element
namespace JalvoVan.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using System.ComponentModel;
    using Xamarin.Forms.Xaml;

    [DesignTimeVisible(false)]
    public partial class SalesOrderMapDialogView : ContentPage
    {
        public SalesOrderMapDialogView ()
        {
            // This must run first, because the named list views used below are only created by it.
            InitializeComponent ();
            _SalesLocationsView.ItemTemplate = CreateSalesLocationTemplate ();
            // Tables come as SalesLocationObject; a SalesLocationItemResult gets the same tile.
            var salesLocationItemTemplate = new DataTemplate (new SalesLocationItemTemplate (this).LoadDataTemplate);
            _SalesLocationObjectsView.ItemTemplate = new SalesLocationObjectSelector
            {
                SalesLocationObject = salesLocationItemTemplate,
                SalesLocationItemResult = salesLocationItemTemplate
            };
            _SalesOrdersView.ItemTemplate = new DataTemplate (LoadSalesOrderRowTemplate);
        }

        protected override bool OnBackButtonPressed ()
        {
            (BindingContext as ViewModels.SalesOrderMapDialogViewModel)?.OnBackButtonPressed ();
            // Returning true stops the default back navigation even when the binding context is
            // not that view model, so the page closes only if the view model closes it.
            return true;
        }

        private DataTemplate CreateSalesLocationTemplate ()
        {
            return new DataTemplate (() =>
            {
                var tapGesture = new TapGestureRecognizer
                {
                    NumberOfTapsRequired = 1
                };
                // The command lives on the page's view model rather than on the item, so it is
                // bound through _View's BindingContext, while the parameter "." passes the tapped
                // item itself.
                tapGesture.SetBinding (TapGestureRecognizer.CommandProperty, new Binding ("BindingContext.SalesLocationHolderTouchedCommand", source: _View));
                tapGesture.SetBinding (TapGestureRecognizer.CommandParameterProperty, new Binding ("."));

                var nameLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness (0, 0, 0, 0),
                    LineBreakMode = LineBreakMode.CharacterWrap,
                    WidthRequest = 94d
                };
                nameLabel.SetBinding (Label.TextProperty, new Binding ("SalesLocation.Name"));
                nameLabel.GestureRecognizers.Add (tapGesture);

                var grid = new Grid ();
                // Each tile takes its background from its own SalesLocation.
                grid.SetBinding (VisualElement.BackgroundColorProperty, new Binding ("SalesLocation.BackColor"));
                grid.Children.Add (nameLabel);

                var frame = new Frame
                {
                    Padding = new Thickness (0, 0, 0, 0),
                    Margin = new Thickness (0),
                    CornerRadius = 0f,
                    Content = grid
                };
                return frame;
            });
        }
    }
}
#pragma warning restore RECS0152 // Failed to understand some XAML element
