// Stand-in for Xamarin.Essentials (its build for this platform throws on every device call): secure
// storage kept in a file from run to run, the device's location and display, on the stand-in device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Android.Locations;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle)
        {
        }
    }

    /// <summary>
    /// Kept, as on a phone, from one run of the app to the next: one file of the device's own data
    /// beside the running program, read on each GetAsync and written on each SetAsync.
    /// </summary>
    public static class SecureStorage
    {
        private static readonly object _lock = new object();

        public static string FilePath { get; } = Path.Combine(AppContext.BaseDirectory, "SecureStorage.json");

        public static Task<string> GetAsync(string key)
        {
            lock (_lock)
                return Task.FromResult(Read().TryGetValue(key, out var value) ? value : null);
        }

        public static Task SetAsync(string key, string value)
        {
            lock (_lock)
            {
                var values = Read();
                values[key] = value;
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
            }
            return Task.CompletedTask;
        }

        private static Dictionary<string, string> Read() =>
            File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
    }

    public enum GeolocationAccuracy
    {
        High = 4
    }

    /// <summary>The stand-in device answers every request at once with its position.</summary>
    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
        }
    }

    public class Location
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    /// <summary>The device's position, or none while its location providers are off.</summary>
    public static class Geolocation
    {
        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(Read());

        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult(Read());

        private static Location Read()
        {
            var position = LocationManager.Device.GetLastKnownLocation(LocationManager.GpsProvider);
            return position == null ? null : new Location { Latitude = position.Latitude, Longitude = position.Longitude };
        }
    }

    public class DisplayInfo
    {
        public double Width { get; set; }
    }

    public static class DeviceDisplay
    {
        /// <summary>The stand-in device's screen, in pixels.</summary>
        public static DisplayInfo MainDisplayInfo { get; } = new DisplayInfo { Width = 1080 };
    }
}
