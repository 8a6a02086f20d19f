/*
 * Shows a login screen that fills the username and password fields from the device's secure
 * storage each time it appears, and loads banner images from the employee service into a carousel.
 * The carousel then advances every five seconds, wrapping back to the first image.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using ZalleDor.Services;
using ZalleDor.Models;
using ZalleDor.ViewModels;
using System.IO;

namespace VelteTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogInPage : ContentPage
    {
        private IEmployeeService _employeeService;
        public LogInPage(IEmployeeService employeeService)
        {
            _employeeService = employeeService;
            InitializeComponent();            
            // The method is async void, so the constructor returns before the banner arrives and
            // the carousel is filled later.
            getBannerForLogInPage();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            var username = await SecureStorage.GetAsync("StoreUserName");
            // Each field is set only when its stored value is non-empty, so a missing key leaves
            // the entry as declared in the XAML.
            if (!string.IsNullOrEmpty(username))
            {
                UsernameEntry.Text = username;
            }
            var password = await SecureStorage.GetAsync("StorePassword");
            if (!string.IsNullOrEmpty(password))
            {
                PasswordEntry.Text = password;
            }
        }

        public async void getBannerForLogInPage()
        {
            List<byte[]> images = await _employeeService.GetLogInPageBanner();
            if (images!=null && images.Count>0)
            {
                List<ImageSource> imageList = new List<ImageSource>();
                foreach (var item in images)
                {
                    // The lambda creates a new MemoryStream over the same bytes each time the
                    // image source opens its stream.
                    var imageSource = ImageSource.FromStream(() => new MemoryStream(item));
                    imageList.Add(imageSource);
                }

                List<CarouselImage> carouselImageList = new List<CarouselImage>();
                foreach (var item in imageList)
                {
                    carouselImageList.Add(new CarouselImage() { Title = "Image 1", ImageUrl = item });
                }

                CarouselView.ItemsSource = carouselImageList;
                if (imageList.Count > 0)
                {
                    Device.StartTimer(TimeSpan.FromSeconds(5), () =>
                    {
                        // With three images, position 2 becomes (2 + 1) % 3 = 0. Returning true
                        // keeps the timer repeating.
                        CarouselView.Position = (CarouselView.Position + 1) % imageList.Count;
                        return true;
                    });
                }
                
                
            }
        }
    }
}
