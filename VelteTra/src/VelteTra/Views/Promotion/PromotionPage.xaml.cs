/*
 * Loads promotion banner images from the employee service as byte arrays, wraps each one in a
 * stream-backed image source and shows them as carousel items in PromotionListView. Loading starts
 * from the constructor.
 */
using ZalleDor.Models;
using ZalleDor.Services;
using Prism.Unity;
using System;
using System.Collections.Generic;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VelteTra.Views.Promotion
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PromotionPage : ContentPage
    {
        public PromotionPage(IEmployeeService employeeService)
        {
            _employeeService = employeeService;
            InitializeComponent();
            // Runs after InitializeComponent so that PromotionListView exists. It is async void
            // and not awaited, so the page is built before the images arrive.
            getPromotionBannerImage();
        }

        IEmployeeService _employeeService;

        public async void getPromotionBannerImage()
        {
            var promotionBannerImage = await this._employeeService.GetPromotionBannerImage();

            List<ImageSource> imageSources = new List<ImageSource>();
            foreach (Byte[] i in promotionBannerImage)
            {
                // The factory builds a new MemoryStream over that item's bytes each time it is
                // called.
                imageSources.Add(ImageSource.FromStream(() => new MemoryStream(i)));
            }

            var bannerImages = new List<CarouselImage>();
            foreach(var img in imageSources)
            {
                bannerImages.Add(new CarouselImage
                {
                    Title = "Image 1",
                    ImageUrl = img
                });
            }

            // Assigns the whole list at once; an empty result leaves the view with no items.
            PromotionListView.ItemsSource = bannerImages;
        }
    }
}
