/*
 * Builds the main page, has Prism attach its view model, and defines a tile template for menu
 * items. Each tile is a gray grid wrapping a white card, with an icon label bound to IconString
 * and IconColor above a name label bound to BanglaName. FindStyle supplies the icon's style from
 * page resources first, then application resources.
 */
using Prism.Mvvm;
using Xamarin.Forms;

namespace VelteTra.Views
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the page's views exist before Prism's
            // ViewModelLocator sets the BindingContext.
            ViewModelLocator.SetAutowireViewModel(this, true);
        }

        private DataTemplate CreateMenuItemTemplate()
        {
            // The factory runs once per rendered item, so every tile gets its own views, and the
            // bindings resolve against that item.
            return new DataTemplate(() =>
            {
                var container = new Grid
                {
                    BackgroundColor = Color.FromHex("#EEEEEE")
                };

                var card = new Grid
                {
                    BackgroundColor = Color.White,
                    Padding = new Thickness(8, 20, 8, 8),
                    Margin = new Thickness(1)
                };
                // The star row takes all the height left after the auto row is sized to the name,
                // so the name stays at the bottom.
                card.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                card.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var iconLabel = new Label
                {
                    FontSize = 35,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                iconLabel.SetBinding(Label.TextProperty, "IconString");
                iconLabel.SetBinding(Label.TextColorProperty, "IconColor");
                // If no Style is found under this key, null is assigned.
                iconLabel.Style = FindStyle("baseIconLabel");
                card.Children.Add(iconLabel);

                var nameLabel = new Label
                {
                    TextColor = Color.Black,
                    FontSize = 12,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.End
                };
                Grid.SetRow(nameLabel, 1);
                nameLabel.SetBinding(Label.TextProperty, "BanglaName");
                card.Children.Add(nameLabel);

                container.Children.Add(card);
                return container;
            });
        }

        private Style FindStyle(string key)
        {
            // A page-level entry wins, and a non-Style value under the key is passed over so the
            // application resources are still checked.
            if (Resources != null && Resources.TryGetValue(key, out var resource) && resource is Style pageStyle)
                return pageStyle;

            if (Application.Current?.Resources != null
                && Application.Current.Resources.TryGetValue(key, out var appResource)
                && appResource is Style appStyle)
                return appStyle;

            return null;
        }
    }
}
