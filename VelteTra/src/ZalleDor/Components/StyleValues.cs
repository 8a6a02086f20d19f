/*
 * Holds the app's colors as hex strings and its text sizes as floats, all const and fixed at
 * compile time. Some colors alias others: BackGroundColor and NavBarText follow PureWhite, NavBar
 * follows Primary, and GeneralDivider follows Accent.
 */
using Xamarin.Forms;

namespace ZalleDor.Components
{
    public static class SystemColors
    {
        public const string Primary = "#1855A5";
        public const string Accent = "#21b25a";

        public const string PureWhite = "#FFFFFF";
        public const string BackGroundColor = PureWhite;

        public const string NavBar = Primary;
        public const string NavBarText = PureWhite;

        public const string GeneralDivider = Accent;

        public const string TextPrimary = "#212121";
        public const string TextSecondary = "#424242";

        /// <summary>
        /// Eight hex digits give alpha first, so BB (187 of 255, about 73%) makes this black mostly
        /// opaque.
        /// </summary>
        public const string LoadingBackground = "#BB000000";
        public const string LoadingText = "#616161";
        /// <summary>
        /// A color name rather than a hex code, unlike every other color here.
        /// </summary>
        public const string BusyIndicatorBackGround = "Transparent";

        public const string ListHeaderBackColor = "#E0E0E0";
        public const string ListHeaderSeparator = "#BDBDBD";
        public const string ListBackColor = "#F5F5F5";
        public const string AlternateListBackColor = "#E0E0E0";

        public const string GridBorderColor = AlternateListBackColor;

        public const string EditorBackGround = "#EEEEEE";

        public const string ButtonText = "#FAFAFA";
        /// <summary>
        /// Same hex as Accent but written out, so changing Accent leaves this unchanged.
        /// </summary>
        public const string ButtonDefault = "#21b25a";

        public const string Green = "#43a047";
        public const string Red = "#e53935";
        public const string Orange = "#f57c00";
    }

    public static class StyleValues
    {
        public const float DefaultTextSize = 15;
        public const float DefaultButtonTextSize = 18;
    }
}
