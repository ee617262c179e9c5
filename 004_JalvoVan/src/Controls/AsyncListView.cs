using System.Windows.Input;
using Xamarin.Forms;

namespace JalvoVan.Controls
{
    /// <summary>
    /// ListView of the order lines: OwnerTap runs with the tapped item, Orientation and
    /// ItemsSafeArea carry the layout the page asks for.
    /// </summary>
    public class AsyncListView : ListView
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create("Orientation", typeof(StackOrientation), typeof(AsyncListView), StackOrientation.Vertical);
        public static readonly BindableProperty ItemsSafeAreaProperty = BindableProperty.Create("ItemsSafeArea", typeof(Thickness), typeof(AsyncListView), default(Thickness));
        /// <summary>
        /// XAML hands CachingStrategy to the constructor of ListView itself only; here it is set
        /// as a property once the list exists, so the list is built with the strategy the pages
        /// name (RecycleElement) and keeps it.
        /// </summary>
        public static readonly BindableProperty CachingStrategyProperty = BindableProperty.Create("CachingStrategy", typeof(ListViewCachingStrategy), typeof(AsyncListView), ListViewCachingStrategy.RecycleElement);
        public static readonly BindableProperty OwnerTapProperty = BindableProperty.Create("OwnerTap", typeof(ICommand), typeof(AsyncListView), null);

        public AsyncListView() : this(ListViewCachingStrategy.RecycleElement)
        {
        }

        public AsyncListView(ListViewCachingStrategy cachingStrategy) : base(cachingStrategy)
        {
            ItemTapped += (sender, e) =>
            {
                if (OwnerTap != null && OwnerTap.CanExecute(e.Item))
                    OwnerTap.Execute(e.Item);
            };
        }

        public StackOrientation Orientation
        {
            get { return (StackOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public Thickness ItemsSafeArea
        {
            get { return (Thickness)GetValue(ItemsSafeAreaProperty); }
            set { SetValue(ItemsSafeAreaProperty, value); }
        }

        public ICommand OwnerTap
        {
            get { return (ICommand)GetValue(OwnerTapProperty); }
            set { SetValue(OwnerTapProperty, value); }
        }
    }
}
