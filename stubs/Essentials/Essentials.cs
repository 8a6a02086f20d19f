// Stand-in for Xamarin.Essentials (its build for this platform throws on every device call): secure
// storage kept for the run, the device's location and display, on the stand-in device.
using System;
using System.Collections.Generic;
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

    public static class SecureStorage
    {
        private static readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public static Task<string> GetAsync(string key)
        {
            lock (_values)
                return Task.FromResult(_values.TryGetValue(key, out var value) ? value : null);
        }

        public static Task SetAsync(string key, string value)
        {
            lock (_values)
                _values[key] = value;
            return Task.CompletedTask;
        }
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
