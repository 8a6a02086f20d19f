/*
 * Starts the Android app and connects it to the shared App. OnCreate sets up push notifications,
 * the tab and toolbar layouts, Xamarin.Essentials, Xamarin.Forms and ZXing, registers two
 * dependency services, then loads App with a builder over an in-memory container list. Touches
 * feed the idle-session timer. Permission and activity results are forwarded to their handlers.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using VelteTra.Model.ICommon;
using VelteTra.Model.Interface;
using VelteTra.UWP.API;
using Prism;
using ZXing.Net.Mobile.Forms.Android;

namespace VelteTra.Droid
{
    [Activity(Label = "Symphony Mobile", Icon = "@drawable/icon", Theme = "@style/MainTheme.Splash", MainLauncher = true, LaunchMode = LaunchMode.SingleInstance, AlwaysRetainTaskState = true, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden, ResizeableActivity = false)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            Plugin.FirebasePushNotification.FirebasePushNotificationManager.Initialize(this, true);
            // Both layouts are set before base.OnCreate, because FormsAppCompatActivity reads them
            // during that call.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;
            
            base.OnCreate(savedInstanceState);
            Window.SetSoftInputMode(SoftInput.AdjustResize);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            // Forms must be initialised before LoadApplication further down.
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);

            //setup zxing
            global::ZXing.Net.Mobile.Forms.Android.Platform.Init();

            var contList = new InMemoryContainerList();

            var builder = new AppPropsBuilder(contList);
            var deviceProperty = builder.GetDeviceProperty();

            // DependencyService creates these implementations when shared code first asks for the
            // interfaces.
            Xamarin.Forms.DependencyService.Register<IDeviceProperty, DeviceProperty>();
            Xamarin.Forms.DependencyService.Register<IFilePicker, FilePickerDependency>();



            LoadApplication(new App(builder));
        }

        /// <summary>
        /// Every touch and key counts as activity for the idle session time-out.
        /// </summary>
        public override void OnUserInteraction()
        {
            base.OnUserInteraction();
            VelteTra.Components.IdleSessionManager.Instance.OnUserInteraction();
        }

        public override void OnBackPressed()
        {
            // Because base is not called, the back key neither closes the activity nor sends the
            // app to the background.
            System.Diagnostics.Debug.WriteLine("BackPressed");
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            PlatformAndroid.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // The result goes to IntentResult before the base handler runs.
            IntentResult.OnActivityResult(requestCode, resultCode, data);

            base.OnActivityResult(requestCode, resultCode, data);
        }
    }
}
