using Android.App;
using Android.Content;
using Android.Content.PM;
using VelteTra.Model.Interface;
using VelteTra.Services.Interface;

[assembly: Xamarin.Forms.Dependency(typeof(VelteTra.UWP.API.CloseApplication))]

namespace VelteTra.UWP.API
{
    public class DeviceProperty : IDeviceProperty
    {
    }

    public class FilePickerDependency : IFilePicker
    {
    }

    /// <summary>
    /// Closes the app by finishing the activity Forms runs in.
    /// </summary>
    public class CloseApplication : ICloseApplication
    {
        public void closeApplication()
        {
            ((Activity)Xamarin.Forms.Forms.Context).Finish();
        }
    }

    public static class PlatformAndroid
    {
        /// <summary>
        /// The app asks for no runtime permission, so no answer is waited for.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }

    public static class IntentResult
    {
        /// <summary>
        /// The app starts no activity for a result, so no result is waited for.
        /// </summary>
        public static void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }
    }
}
