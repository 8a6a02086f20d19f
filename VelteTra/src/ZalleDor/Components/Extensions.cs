/*
 * Small helpers for the shared code: copying a sequence into an observable collection,
 * title-casing a name, and mapping an icon value to its font glyph.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace ZalleDor.Components
{
    public static class Extensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            // The constructor copies the items once, so later changes to source are not reflected
            // in the collection.
            return new ObservableCollection<T>(source);
        }

        /// <summary>
        /// "rahim UDDIN" gives "Rahim Uddin".
        /// </summary>
        public static string ToTitleCase(this string text)
        {
            // Lowering first is needed because TextInfo.ToTitleCase leaves all-capital words
            // unchanged, so "UDDIN" would stay as it is. A null text throws here.
            return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(text.ToLowerInvariant());
        }

        /// <summary>
        /// The FontAwesome 5 (solid) glyph of the icon.
        /// </summary>
        public static string ToIcon(this IconEnum icon)
        {
            switch (icon)
            {
                case IconEnum.Cubes: return "\uf1b3";
                case IconEnum.Customer: return "\uf508";
                case IconEnum.Inbox: return "\uf01c";
                case IconEnum.List: return "\uf03a";
                case IconEnum.Notification: return "\uf0f3";
                case IconEnum.Stock: return "\uf468";
                case IconEnum.Truck: return "\uf0d1";
                // Any icon value not named above, including ones added to IconEnum later, falls
                // back to this glyph.
                default: return "\uf2bd";
            }
        }
    }
}
