// Stand-in for Syncfusion's SfListView (Syncfusion.SfListView.XForms), which NuGet does not serve.
// Builds one view per item from ItemTemplate, in a list or a grid of SpanCount columns, and raises
// ItemTapped with the item when its row is touched.
using System;
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public class LayoutBase
    {
    }

    public class LinearLayout : LayoutBase
    {
    }

    public class GridLayout : LayoutBase
    {
        public int SpanCount { get; set; } = 1;
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object itemData)
        {
            ItemData = itemData;
        }

        public object ItemData { get; }
    }

    public class SfListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView),
            propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).Build());

        DataTemplate itemTemplate;
        LayoutBase layoutManager = new LinearLayout();

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => itemTemplate;
            set { itemTemplate = value; Build(); }
        }

        public LayoutBase LayoutManager
        {
            get => layoutManager;
            set { layoutManager = value; Build(); }
        }

        /// <summary>
        /// These change no layout here, and a tap never sets SelectedItem, unlike Syncfusion's
        /// list.
        /// </summary>
        public double ItemSize { get; set; }
        public double ItemSpacing { get; set; }
        public double FocusBorderThickness { get; set; }
        public object SelectedItem { get; set; }

        void Build()
        {
            var grid = new Grid();
            var columns = (LayoutManager as GridLayout)?.SpanCount ?? 1;
            var index = 0;
            foreach (var item in ItemsSource ?? new object[0])
            {
                if (ItemTemplate == null)
                    break;
                var row = new ContentView { BindingContext = item, Content = (View)ItemTemplate.CreateContent() };
                var touch = new TapGestureRecognizer();
                touch.Tapped += (sender, e) => ItemTapped?.Invoke(this, new ItemTappedEventArgs(item));
                row.GestureRecognizers.Add(touch);
                grid.Children.Add(row, index % columns, index / columns);
                index++;
            }
            Content = grid;
        }
    }
}
