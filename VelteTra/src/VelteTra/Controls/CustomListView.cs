/*
 * Defines a ListView with a fixed look: uneven rows, no separators, zero margin, a header that
 * shows an item count, and alternating row backgrounds. Both constructors run the same two setup
 * steps, so the look is the same whichever caching strategy is chosen. The header template builds
 * a fresh grid each time it is used, with a label bound to Count and a thin line below it.
 * SetupContent colours each ViewCell by whether its index is even or odd.
 */
using Xamarin.Forms;
using ZalleDor.Components;

namespace VelteTra.Controls
{
    public class CustomListView : ListView
    {
        public CustomListView()
        {
            PopulateCommonProperties();
            GenerateHeaderTemplate();
        }

        public CustomListView(ListViewCachingStrategy cachingStrategy) : base(cachingStrategy)
        {
            PopulateCommonProperties();
            GenerateHeaderTemplate();
        }

        private void PopulateCommonProperties()
        {
            
            this.HasUnevenRows = true;
            this.SeparatorVisibility = SeparatorVisibility.None;
            this.SeparatorColor = Color.Transparent;
            this.Margin = new Thickness(0);
        }

        private void GenerateHeaderTemplate()
        {
            this.Header = this.ItemsSource; 
            // Each header gets its own views, as a view can have one parent only.
            HeaderTemplate = new DataTemplate(() =>
            {
                // Row 0 sizes itself to the label, and row 1 is one unit high and holds the
                // separator line.
                var grid = new Grid()
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = 1 }
                    },
                    BackgroundColor = Color.FromHex(SystemColors.ListHeaderBackColor)
                };

                var countText = new Label();
                // Binds to Count on the header's binding context and formats it, so a value of 3
                // shows as "Count (3)".
                countText.SetBinding(Label.TextProperty, "Count", BindingMode.OneWay, null, "Count ({0})");

                var innerGrid = new Grid
                {
                    Padding = new Thickness(5),
                    Children =
                    {
                        countText
                    }
                };

                var lineGrid = new Grid
                {
                    BackgroundColor = Color.FromHex(SystemColors.ListHeaderSeparator)
                };

                grid.Children.Add(innerGrid, 0, 0);
                grid.Children.Add(lineGrid, 0, 1);

                return grid;
            });
        }

        protected override void SetupContent(Cell content, int index)
        {
            base.SetupContent(content, index);

            if (content is ViewCell)
            {
                var viewCell = content as ViewCell;

                // Even indexes get ListBackColor and odd ones get AlternateListBackColor, so rows
                // 0, 1 and 2 show base, alternate, base. Cells that are not a ViewCell are left
                // uncoloured.
                viewCell.View.BackgroundColor = index % 2 == 0
                    ? Color.FromHex(SystemColors.ListBackColor) : Color.FromHex(SystemColors.AlternateListBackColor);
            }
        }
    }
}
