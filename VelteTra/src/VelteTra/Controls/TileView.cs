/*
 * Builds a grid of tiles from a bound list: each item gets its own view made from the template,
 * with the item as its binding context, placed row by row across MaxColumns columns. Any change of
 * the source, the template or the column count throws away and rebuilds every tile. Changing the
 * tap command rebuilds nothing, because each tile reads the command only when it is tapped.
 */
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace VelteTra.Controls
{
    /// <summary>
    /// Lays its items out in MaxColumns columns, each tile built from ItemTemplate; tapping a tile
    /// runs ItemTappedCommand with the tile's item.
    /// </summary>
    public class TileView : Grid
    {
        /// <summary>
        /// Only assigning a different collection object triggers a rebuild. Adding items to or
        /// removing them from the same collection, even an observable one, leaves the tiles as they
        /// were, since nothing listens for collection changes.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(TileView), null, propertyChanged: (b, o, n) => ((TileView)b).Populate());

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(TileView), null, propertyChanged: (b, o, n) => ((TileView)b).Populate());

        public static readonly BindableProperty MaxColumnsProperty =
            BindableProperty.Create(nameof(MaxColumns), typeof(int), typeof(TileView), 2, propertyChanged: (b, o, n) => ((TileView)b).Populate());

        /// <summary>
        /// There is no rebuild here: the tap handlers read ItemTappedCommand at tap time, so a
        /// command set after the tiles exist still runs.
        /// </summary>
        public static readonly BindableProperty ItemTappedCommandProperty =
            BindableProperty.Create(nameof(ItemTappedCommand), typeof(ICommand), typeof(TileView), null);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public int MaxColumns
        {
            get => (int)GetValue(MaxColumnsProperty);
            set => SetValue(MaxColumnsProperty, value);
        }

        public ICommand ItemTappedCommand
        {
            get => (ICommand)GetValue(ItemTappedCommandProperty);
            set => SetValue(ItemTappedCommandProperty, value);
        }

        private void Populate()
        {
            // Clearing comes before the null check, so a null source or template leaves the grid
            // empty rather than showing the old tiles.
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;

            int index = 0;
            foreach (var item in ItemsSource)
            {
                // The template's root must be a View, or this cast throws. CreateContent builds a
                // fresh view for each item, so no two tiles share a view.
                var tile = (View)ItemTemplate.CreateContent();
                tile.BindingContext = item;
                var tap = new TapGestureRecognizer();
                // The lambda captures this iteration's item, so each tile passes its own item to
                // the command. A null command makes the tap do nothing.
                tap.Tapped += (s, e) => ItemTappedCommand?.Execute(item);
                tile.GestureRecognizers.Add(tap);
                // MaxColumns must be at least 1 here, because it divides the index. With
                // MaxColumns 2, index 3 goes to column 3 % 2 = 1 and row 3 / 2 = 1.
                Children.Add(tile, index % MaxColumns, index / MaxColumns);
                index++;
            }
        }
    }
}
