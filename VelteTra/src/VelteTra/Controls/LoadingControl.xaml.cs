/*
 * Grid that loads its XAML layout, then colors its background and label text from hex strings in
 * SystemColors.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleDor.Components;

namespace VelteTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingControl : Grid
    {
        public LoadingControl()
        {
            // Must run first, because it creates the named lblText label that is used below.
            InitializeComponent();

            this.BackgroundColor = Color.FromHex(SystemColors.LoadingBackground);

            this.lblText.TextColor = Color.FromHex(SystemColors.LoadingText);
        }
    }
}
