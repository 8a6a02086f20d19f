/*
 * Xamarin.Forms page backed by compiled XAML, built when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VelteTra.Views.Commission
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommissionPage : ContentPage
    {
        public CommissionPage()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
