/*
 * Reads the device position into a DayStart's Longitude and Latitude. LocationData checks
 * providers in a fixed order, GPS, then network, then passive, and runs only the first enabled
 * branch: it asks Xamarin.Essentials for a high-accuracy fix within 20 seconds and, if that
 * returns null, falls back to Android's last known location for the same provider. With no
 * provider enabled it uses the Essentials last known location instead. The three provider checks
 * each query the LocationManager obtained from the stored Context.
 */
using Android.Content;
using Android.Locations;
using VelteTra;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ZalleDor.Services
{
    public class LocationService
    {
        /// <summary>
        /// Android context used to obtain the LocationManager system service; it must be non-null
        /// before any method runs.
        /// </summary>
        Context context;
        /// <summary>
        /// Replaced with a fresh source on every LocationData call; its token is passed to
        /// GetLocationAsync.
        /// </summary>
        CancellationTokenSource cts;
        public LocationService(Context context)
        {
            this.context = context;
        }

        public async Task<DayStart> LocationData()
        {
            DayStart dayStart = new DayStart();
            LocationManager locationManager = (LocationManager)this.context.GetSystemService(Context.LocationService);

            // The same request, high accuracy within 20 seconds, is reused by whichever provider
            // branch runs.
            GeolocationRequest request = new GeolocationRequest(GeolocationAccuracy.High, TimeSpan.FromSeconds(20));
            cts = new CancellationTokenSource();
            // Order sets precedence: with GPS off but network on, only the network branch runs,
            // and its fallback reads the "network" provider, not "gps".
            if (IsGPsLocationEnabled())
            {
                // Exceptions from GetLocationAsync, such as a missing permission, are not caught
                // here and propagate to the caller.
                var location = await Geolocation.GetLocationAsync(request, cts.Token);

                if (location == null)
                {
                    Android.Locations.Location locationManagerLocation = locationManager.GetLastKnownLocation("gps");
                    if (locationManagerLocation != null)
                    {
                        // Convert.ToDecimal turns each double into a decimal of at most 15
                        // significant digits, e.g. 90.4125 becomes 90.4125m; both coordinates are
                        // set as a pair.
                        dayStart.Longitude = Convert.ToDecimal(locationManagerLocation.Longitude);
                        dayStart.Latitude = Convert.ToDecimal(locationManagerLocation.Latitude);
                    }
                }
                else
                {
                    dayStart.Longitude = Convert.ToDecimal(location.Longitude);
                    dayStart.Latitude = Convert.ToDecimal(location.Latitude);
                }
            }
            else if (IsNetworkLocationEnabled())
            {
                var location = await Geolocation.GetLocationAsync(request, cts.Token);

                if (location == null)
                {
                    Android.Locations.Location locationManagerLocation = locationManager.GetLastKnownLocation("network");
                    if (locationManagerLocation != null)
                    {
                        dayStart.Longitude = Convert.ToDecimal(locationManagerLocation.Longitude);
                        dayStart.Latitude = Convert.ToDecimal(locationManagerLocation.Latitude);
                    }
                }
                else
                {
                    dayStart.Longitude = Convert.ToDecimal(location.Longitude);
                    dayStart.Latitude = Convert.ToDecimal(location.Latitude);
                }
            }
            else if (IsPassiveProviderLocationEnabled())
            {
                var location = await Geolocation.GetLocationAsync(request, cts.Token);

                if (location == null)
                {
                    Android.Locations.Location locationManagerLocation = locationManager.GetLastKnownLocation("passive");
                    if (locationManagerLocation != null)
                    {
                        dayStart.Longitude = Convert.ToDecimal(locationManagerLocation.Longitude);
                        dayStart.Latitude = Convert.ToDecimal(locationManagerLocation.Latitude);
                    }
                }
                else
                {
                    dayStart.Longitude = Convert.ToDecimal(location.Longitude);
                    dayStart.Latitude = Convert.ToDecimal(location.Latitude);
                }
            }
            else
            {
                // With every provider disabled no fresh fix is requested; only the cached
                // Essentials location is used, and if that is null the DayStart comes back with
                // its coordinates untouched.
                var location = await Geolocation.GetLastKnownLocationAsync();
                if (location != null)
                {
                    dayStart.Longitude = Convert.ToDecimal(location.Longitude);
                    dayStart.Latitude = Convert.ToDecimal(location.Latitude);
                }
            }

            return dayStart;
        }

        /// <summary>
        /// Each check fetches the LocationManager from the context again, so the result reflects
        /// the provider setting at call time and can change between calls.
        /// </summary>
        public bool IsGPsLocationEnabled()
        {
            LocationManager locationManager = (LocationManager)this.context.GetSystemService(Context.LocationService);
            bool isGpsLocationEnabled = locationManager.IsProviderEnabled(LocationManager.GpsProvider);
            return isGpsLocationEnabled;
        }

        public bool IsNetworkLocationEnabled()
        {
            LocationManager locationManager = (LocationManager)this.context.GetSystemService(Context.LocationService);
            bool isNetworkEnabled = locationManager
          .IsProviderEnabled(LocationManager.NetworkProvider);
            return isNetworkEnabled;
        }

        public bool IsPassiveProviderLocationEnabled()
        {
            LocationManager locationManager = (LocationManager)this.context.GetSystemService(Context.LocationService);
            bool isPassiveProviderEnabled = locationManager.IsProviderEnabled(LocationManager.PassiveProvider);
            return isPassiveProviderEnabled;
        }

    }
}
