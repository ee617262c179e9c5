/*
 * Builds the cash-in page: the XAML layout loads first, then the payments list gets its item
 * template from CreatePaymentTemplate, and Open gives the payment-types list a template of its
 * own. Each payment-type row is a rounded frame holding a grid with one label whose text and
 * colours bind to the row's item.
 */
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Brimera.Common;
using Acr.UserDialogs;
using Brimera.Objects;

namespace JalvoVan.Views
{
    public partial class SalesOrderCashInView : ContentPage
    {
        public SalesOrderCashInView()
        {
            // This must run first, because it creates the named views that the next lines assign
            // templates to.
            InitializeComponent();

            paymentsView.ItemTemplate = CreatePaymentTemplate();
            this.Open();
        }

        private void Open()
        {
            // The factory runs once per displayed row, so every row gets its own frame, grid and
            // label.
            paymentTypesView.ItemTemplate = new DataTemplate(() =>
            {
                var grid = new Grid()
                {
                    Padding = 0
                };


                var border = new Frame()
                {
                    Padding = 0,
                    Margin = new Thickness(2, 0, 2, 4),
                    HeightRequest = 40,
                    CornerRadius = 10
                };


                var lbl = new Label()
                {
                    HorizontalTextAlignment =
                        (Xamarin.Forms.TextAlignment) new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                    LineBreakMode = LineBreakMode.CharacterWrap,
                    VerticalTextAlignment = (Xamarin.Forms.TextAlignment) new TextAlignmentConverter()
                        .ConvertFromInvariantString("Center")
                };
                // These bindings name properties by string, so renaming Label, ForeColor or
                // BackColor on the bound items silently leaves rows blank or uncoloured.
                lbl.SetBinding(Label.TextProperty, "Label");
                lbl.SetBinding(Label.TextColorProperty, "ForeColor");
                // This colours the label itself, not the frame.
                lbl.SetBinding(BackgroundColorProperty, "BackColor");
                Grid.SetColumn(lbl, 0);
                // The 4-unit left padding keeps the text off the frame's rounded edge.
                lbl.Padding = new Thickness(4, 0, 0, 0);
                grid.Children.Add(lbl);

                border.Content = grid;

                ViewCell cell = new ViewCell {View = border};
                return cell;
            });
        }
    }
}
