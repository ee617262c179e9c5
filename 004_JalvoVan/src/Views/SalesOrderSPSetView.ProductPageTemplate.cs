using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Brimera.Objects;
using JalvoVan.ViewModels;
using JalvoVan.Services;
using Brimera.Services;

namespace JalvoVan.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SalesOrderSPSetView : ContentPage
    {
        /// <summary>
        /// Tile of the product page strip. It runs once per rendered item, so each page gets its
        /// own grid and label; sharing one instance across items would not work.
        /// </summary>
        private object LoadProductPageTemplate()
        {
            // The bottom padding of 4 separates stacked pages.
            var grid = new Grid
            {
                Padding = new Thickness(0, 0, 0, 4)
            };

            var label = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 0, 0),
                LineBreakMode = LineBreakMode.CharacterWrap,
                WidthRequest = 94
            };
            label.SetBinding(Label.TextProperty, nameof(ProductPage.Name));
            // Binding paths use nameof, so renaming a ProductPage property breaks the build
            // instead of silently leaving the label blank.
            label.SetBinding(VisualElement.BackgroundColorProperty, nameof(ProductPage.BackColor));
            label.SetBinding(Label.TextColorProperty, nameof(ProductPage.ForeColor));

            grid.Children.Add(label);
            return grid;
        }
    }
}
