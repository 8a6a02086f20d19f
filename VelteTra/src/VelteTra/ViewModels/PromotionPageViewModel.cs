/*
 * Declares an empty view model for the promotion page.
 */
namespace VelteTra.ViewModels
{
    class PromotionPageViewModel
    {
        public PromotionPageViewModel()
        {
        }
    }
}
