/*
 * Builds the DataTemplate a list uses to draw each ProductPage item as a tappable, rounded tile.
 * Each tile is a Frame around a Grid whose background follows the item's BackColor. Inside the
 * Grid, a centred Label shows the item's Name in its ForeColor. The label's width and its tap
 * command come from the BindingContext of page's _SalesOrderView, not from the item. A tap passes
 * the item itself to that command.
 */
using Brimera.Objects;
using System.ComponentModel;
using Xamarin.Forms;

namespace JalvoVan.Views
{
    /// <summary>
    /// SalesOrderView Main メインページ
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class SalesOrderMainView : ContentPage
    {
        /// <summary>
        /// ListView用 テンプレート対象コントロールプロパティ
        /// </summary>
        private static class Templates
        {
            /// <summary>
            /// 商品プロパティ テンプレート
            /// </summary>
            /// <returns></returns>
            public static DataTemplate LoadDataTemplate(SalesOrderMainView page)
            {
                // The factory lambda runs whenever the list needs a new item view, so every
                // Binding is created inside it and each row gets its own instances; bindings
                // without a Source resolve against that row's ProductPage item.
                var ProductPageTemplate = new DataTemplate(() =>
                {
                    // オブジェクト
                    var BindingBackColor = new Binding()
                    {
                        // バインド先のプロパティ名
                        Path = nameof(ProductPage.BackColor),
                    };
                    var BindingName = new Binding()
                    {
                        // バインド先のプロパティ名
                        Path = nameof(ProductPage.Name),
                    };
                    var BindingForeColor = new Binding()
                    {
                        // バインド先のプロパティ名
                        Path = nameof(ProductPage.ForeColor),
                    };
                    // Setting Source makes this binding read from the BindingContext of page's
                    // _SalesOrderView rather than from the row item; the dotted string path is
                    // resolved at runtime, so a renamed property there is not caught by the
                    // compiler.
                    var BindingSubProductPageWidth = new Binding()
                    {
                        // バインド先のコントロール
                        Source = page._SalesOrderView,
                        // アバインド先のプロパティ名
                        Path = "BindingContext.SubProductPageWidth",
                    };
                    var BindingSubProductPageTouchedCommand = new Binding()
                    {
                        // バインド先のコントロール
                        Source = page._SalesOrderView,
                        // アバインド先のプロパティ名
                        Path = "BindingContext.SubProductPageTouchedCommand",
                    };
                    // "." binds to the row's BindingContext itself, so the tapped ProductPage item
                    // is handed to SubProductPageTouchedCommand.
                    var BindingSubProductPageTouchedCommandParameter = new Binding()
                    {
                        Path = ".", // 自分自身のインスタンスを渡す
                    };

                    var label = new Label()
                    {
                        HorizontalTextAlignment = TextAlignment.Center,
                        Margin = new Thickness(0, 0, 0, 0),
                        LineBreakMode = LineBreakMode.CharacterWrap,
                    };
                    label.SetBinding(Label.TextProperty, BindingName);
                    label.SetBinding(Label.TextColorProperty, BindingForeColor);
                    label.SetBinding(VisualElement.WidthRequestProperty, BindingSubProductPageWidth);

                    //ラベルにタップ機能を追加する
                    var tap = new TapGestureRecognizer()
                    {
                        NumberOfTapsRequired = 1,
                    };
                    tap.SetBinding(TapGestureRecognizer.CommandProperty, BindingSubProductPageTouchedCommand);
                    tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, BindingSubProductPageTouchedCommandParameter);
                    label.GestureRecognizers.Add(tap);

                    // The background colour is bound on the Grid rather than the Label, so it
                    // fills the whole cell behind the label.
                    var grid = new Grid();
                    grid.SetBinding(VisualElement.BackgroundColorProperty, BindingBackColor);
                    grid.Children.Add(label);

                    // Zero padding lets the grid reach the frame's edges inside the 10-unit
                    // rounded corners.
                    var view = new Frame
                    {
                        Padding = new Thickness(0, 0, 0, 0),
                        Margin = new Thickness(0),
                        CornerRadius = 10,
                        Content = grid,
                    };
                    return view;
                });

                return ProductPageTemplate;
            }
        }

    }
}
