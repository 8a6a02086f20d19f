using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Backend;
using Microsoft.AspNetCore.Builder;
using VelteTra.Droid;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using ZalleDor.Models;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelteTra.Tests
{
    /// <summary>
    /// The app as a user runs it: MainActivity on the device stand-in, against a fresh backend
    /// stand-in on a free loopback port that every request is pointed at.
    /// </summary>
    public sealed class Phone : IDisposable
    {
        private readonly WebApplication _server;

        /// <param name="keepStorage">False: the device starts with an empty secure storage.</param>
        public Phone(bool keepStorage = false)
        {
            if (!keepStorage)
                File.Delete(SecureStorage.FilePath);
            _server = BackendServer.Create("http://127.0.0.1:0", out var state);
            _server.StartAsync().GetAwaiter().GetResult();
            Server = state;
            HttpClient.DefaultProxy = new WebProxy(_server.Urls.First());
            User.ResetCurrentUser();
            Android.Locations.LocationManager.Device.Enabled = true;
            Device = AndroidDevice.Start(() => new MainActivity(), TextWriter.Null);
            Device.Run("show");
        }

        public State Server { get; }

        public AndroidDevice Device { get; }

        /// <summary>What the screen printed for the command: alerts, then the screen.</summary>
        public string Run(string command) => Device.Run(command);

        public string LogIn(string user = "dealer1", string password = "pass123")
        {
            Run("type 1 " + user);
            Run("type 2 " + password);
            return Run("tap Login");
        }

        public void Dispose()
        {
            _server.StopAsync().GetAwaiter().GetResult();
        }
    }
}
