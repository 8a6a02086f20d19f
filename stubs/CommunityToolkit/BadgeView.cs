// Stand-in for Xamarin.CommunityToolkit (not served here): BadgeView, a content view with a badge text.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public class BadgeView : ContentView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(BadgeView), string.Empty);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
    }
}
