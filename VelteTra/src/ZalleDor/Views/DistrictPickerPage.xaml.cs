/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleDor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DistrictPickerPage : ContentPage
    {
        public DistrictPickerPage()
        {
            // Builds the XAML layout; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
