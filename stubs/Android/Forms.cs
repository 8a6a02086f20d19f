// Stand-in for Xamarin.Forms.Platform.Android (needs the Android workload): Forms.Init on the
// stand-in device's single UI thread, and the activity that loads the Forms application.
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>The activity Forms was initialised with.</summary>
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new DevicePlatformServices();
            Device.Info = new DeviceInfoStub();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }

        private class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>
        /// Reports a fixed screen of 1080 by 2340 pixels at scale 3, where Xamarin.Forms reads
        /// these from the real display.
        /// </summary>
        private class DeviceInfoStub : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 2340);
            public override Size ScaledScreenSize => new Size(360, 780);
            public override double ScalingFactor => 3;
        }

        /// <summary>Forms' platform services on the device's UI thread.</summary>
        private class DevicePlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => !UiThread.Instance.IsCurrent;

            public string RuntimePlatform => Device.Android;

            /// <summary>
            /// Always light here, where Xamarin.Forms follows the system's night mode.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => UiThread.Instance.BeginInvoke(action);

            public void StartTimer(TimeSpan interval, Func<bool> callback) => UiThread.Instance.StartTimer(interval, callback);

            /// <summary>
            /// Throws here, where Xamarin.Forms returns a ticker driven by Android's animation
            /// timing.
            /// </summary>
            public Ticker CreateTicker() => throw new NotSupportedException("The stand-in device does not animate.");

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
                size switch { NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Large => 22, _ => 17 };

            public Color GetNamedColor(string name) => Color.Default;

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
                throw new NotSupportedException("The stand-in device loads no images from the web.");

            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

            public void OpenUriAction(Uri uri) => Console.WriteLine($"[device] open {uri}");

            public void QuitApplication() => (Context as Android.App.Activity)?.Finish();

            /// <summary>
            /// Every view measures 100 by 40 here, where Xamarin.Forms measures the native view
            /// against the constraints.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 40));
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>Shows the application's pages on the device's screen.</summary>
        protected void LoadApplication(Application application)
        {
            AndroidDevice.Current.Load(application);
        }
    }
}
