// Stand-in for Mono.Android and Xamarin.Forms.Platform.Android (no Android workload here): the
// activity, its attribute and window, on the stand-in device.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.Views
{
    public enum SoftInput
    {
        AdjustResize = 16
    }

    public class Window
    {
        public SoftInput SoftInputMode { get; private set; }

        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
    }
}

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public bool ResizeableActivity { get; set; }
    }

    public class Activity : Context
    {
        public Window Window { get; } = new Window();

        /// <summary>Raised when the activity finishes; the stand-in device then ends.</summary>
        public event EventHandler Finished;

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>The device starts the activity as Android does.</summary>
        internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        /// <summary>Called on every touch and key the user gives the activity.</summary>
        public virtual void OnUserInteraction()
        {
        }

        public virtual void OnBackPressed()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public void Finish()
        {
            Finished?.Invoke(this, EventArgs.Empty);
        }
    }
}
