using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Brimera.Objects;
using ObjectManagement;
using JalvoVan.Interface;
using JalvoVan.ViewModels;
using JalvoVan.Services;
using Brimera.InterFaces;
using Brimera.Services;
using JalvoVan.Views.Cells;

namespace JalvoVan.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SalesOrderSPSetView : ContentPage
    {
        private DelegateSelect _Select= null;

        private DataTemplate CreateProductPageTemplate()
        {
            // The factory runs once per rendered item, so each page gets its own grid and label;
            // sharing one instance across items would not work.
            return new DataTemplate(() =>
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
            });
        }
    }
}
