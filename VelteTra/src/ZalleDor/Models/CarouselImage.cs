/*
 * Pairs a title with a Xamarin.Forms ImageSource shown as a carousel image.
 */
using Xamarin.Forms;

namespace ZalleDor.Models
{
    public class CarouselImage
    {
        public string Title { get; set; }
        public ImageSource ImageUrl { get; set; }
    }
}
