// Stand-in for Mono.Android (no Android workload here): the members of the Android API that the app
// and its head call, on the stand-in device. The installed package's name and versions come from the
// head's AndroidManifest.xml, copied beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Locations;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => _text;
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }

        public Android.Net.Uri Data { get; }

        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }
    }

    public class Context
    {
        public const string LocationService = "location";

        /// <summary>Every intent the device was asked to start, in order.</summary>
        public static readonly List<Intent> StartedIntents = new List<Intent>();

        public string PackageName => PackageManager.Manifest.Attribute("package")?.Value;

        public PackageManager PackageManager { get; } = new PackageManager();

        /// <summary>
        /// Only the location name gives a service in this stub and every other name gives null,
        /// unlike Android, which returns its other system services too.
        /// </summary>
        public object GetSystemService(string name) => name == LocationService ? LocationManager.Device : null;

        /// <summary>Prints the intent. The device has a browser but no store app, so market: links fail.</summary>
        public void StartActivity(Intent intent)
        {
            if (intent.Data.ToString().StartsWith("market:"))
                throw new ActivityNotFoundException("No Activity found to handle " + intent.Data);
            StartedIntents.Add(intent);
            Console.WriteLine($"[device] start activity {intent.Action} {intent.Data}");
        }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { SingleInstance = 3 }

    public enum ScreenOrientation { Portrait = 1 }

    [Flags]
    public enum ConfigChanges { Keyboard = 16, KeyboardHidden = 32, Orientation = 128, ScreenSize = 1024 }

    public enum Permission { Granted = 0, Denied = -1 }

    public class PackageInfo
    {
        public string VersionName { get; set; }

        public int VersionCode { get; set; }
    }

    public class PackageManager
    {
        internal XElement Manifest
        {
            get
            {
                var path = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
                return File.Exists(path) ? XElement.Load(path) : new XElement("manifest");
            }
        }

        /// <summary>
        /// This stub ignores the package name and flags and always reads the manifest. Android
        /// instead throws NameNotFoundException for a package that is not installed, which this
        /// stub never does.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            return new PackageInfo
            {
                VersionName = Manifest.Attribute(android + "versionName")?.Value,
                VersionCode = int.TryParse(Manifest.Attribute(android + "versionCode")?.Value, out var code) ? code : 0
            };
        }
    }
}

namespace Android.Locations
{
    public class Location
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    /// <summary>The device's location providers; `gps on|off` on the device turns them on or off.</summary>
    public class LocationManager
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        public const string PassiveProvider = "passive";

        public static readonly LocationManager Device = new LocationManager();

        public bool Enabled { get; set; } = true;

        /// <summary>Where the device stands (Dhaka).</summary>
        public Location Position { get; set; } = new Location { Latitude = 23.8103, Longitude = 90.4125 };

        /// <summary>
        /// The provider name is ignored, so one switch turns all providers on or off together,
        /// unlike Android, where each provider is enabled on its own.
        /// </summary>
        public bool IsProviderEnabled(string provider) => Enabled;

        public Location GetLastKnownLocation(string provider) => Enabled ? Position : null;
    }
}

namespace Android.App
{
    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }
}
