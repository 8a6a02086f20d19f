/*
 * Builds two views in code whose content comes entirely from bindings: a menu tile showing an icon
 * glyph over a caption, and a fixed-height image. Neither method sets a binding context, so the
 * values appear only once a BindingContext with the named properties is assigned to the returned
 * view or an ancestor.
 */
using VelteTra.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VelteTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        private View CreateMenuItemView()
        {
            var tile = new Grid
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(8, 20, 8, 8),
                Margin = new Thickness(1)
            };
            // The star row takes all height left over by the auto-sized caption row, so the icon
            // fills the top and the caption sits at the bottom.
            tile.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            tile.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var iconLabel = new Label
            {
                FontSize = 35,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Style = FindStyle("baseIconLabel")
            };
            iconLabel.SetBinding(Label.TextProperty, "IconString");
            iconLabel.SetBinding(Label.TextColorProperty, "IconColor");
            tile.Children.Add(iconLabel);

            var nameLabel = new Label
            {
                TextColor = Color.Black,
                FontSize = 12,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.End
            };
            // Without this the caption would default to row 0 and overlap the icon.
            Grid.SetRow(nameLabel, 1);
            nameLabel.SetBinding(Label.TextProperty, "Name");
            tile.Children.Add(nameLabel);

            // This grey shows through the tile's 1-unit margin, drawing a thin border around the
            // white tile.
            var root = new Grid
            {
                BackgroundColor = Color.FromHex("#EEEEEE")
            };
            root.Children.Add(tile);
            return root;
        }

        private View CreateImageView()
        {
            var image = new Image
            {
                HeightRequest = 180,
                Aspect = Aspect.Fill
            };
            image.SetBinding(Image.SourceProperty, "ImageUrl");

            var root = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            root.Children.Add(image);
            return root;
        }
    }
}
