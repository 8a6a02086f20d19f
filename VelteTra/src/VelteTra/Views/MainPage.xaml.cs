/*
 * Loads banner images as byte arrays from the employee service when the page is built, wraps each
 * in a stream-backed image source and binds them to the carousel. A repeating five-second timer
 * then advances the carousel one slot at a time, wrapping back to the first image.
 */
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using ZalleDor.Services;
using System.Net.Http;
using System.IO;
using ZalleDor.Models;

namespace VelteTra.Views
{
    public partial class MainPage : ContentPage
    {
        IEmployeeService _employeeService;
        public MainPage(IEmployeeService employeeService)
        {
            _employeeService = employeeService;
            InitializeComponent();

            // Not awaited, so the constructor returns before the banner fetch ends and the
            // carousel stays empty until then.
            getBannerForMainPage();
        }
        public async void getBannerForMainPage()
        {
            var bannerImages = await _employeeService.GetMainPageBanner();
            if (bannerImages!=null && bannerImages.Count > 0)
            {
                List<ImageSource> images = new List<ImageSource>();
                foreach (var imageData in bannerImages)
                {
                    // The lambda makes a new MemoryStream on each call, so the image can be reread
                    // from the same bytes.
                    ImageSource imageSource = ImageSource.FromStream(() => new MemoryStream(imageData));
                    images.Add(imageSource);
                }

                List<CarouselImage> carouselImages = new List<CarouselImage>();
                foreach (var imageContent in images)
                {
                    carouselImages.Add(new CarouselImage() { Title = "Image 1", ImageUrl = imageContent });
                }
                CarouselView.ItemsSource = carouselImages;
                if (images.Count > 0)
                {
                    Device.StartTimer(TimeSpan.FromSeconds(5), () =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // The modulo wraps the index: with 3 images, position 2 goes back to
                            // 0.
                            CarouselView.Position = (CarouselView.Position + 1) % images.Count;

                        });
                        // Returning true keeps the timer repeating.
                        return true;
                    });

                }

            }


        }
    }
}
