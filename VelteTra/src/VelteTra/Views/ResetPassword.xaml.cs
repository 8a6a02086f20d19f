using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VelteTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResetPassword : ContentPage
    {
        public ResetPassword()
        {
            // Builds the XAML tree; Prism's autowiring attaches the view model here.
            InitializeComponent();

        }

    }
}
