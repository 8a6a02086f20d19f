// Stand-in for the Android device (none here): starts MainActivity as Android does, then reads the
// user's commands, one a line, from standard input and prints the screen after each.
using System;
using System.Net;
using System.Net.Http;
using VelteTra.Droid;
using Xamarin.Forms;

namespace Device
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Every request goes to the backend stand-in that http_proxy names, never to the
            // address the services are written with.
            var proxy = Environment.GetEnvironmentVariable("http_proxy");
            if (string.IsNullOrEmpty(proxy))
            {
                Console.Error.WriteLine("Set http_proxy to the backend stand-in (stubs/start does).");
                Environment.Exit(2);
            }
            HttpClient.DefaultProxy = new WebProxy(proxy);

            var device = AndroidDevice.Start(() => new MainActivity(), Console.Out);
            device.Run("show");
            string line;
            while (!device.Ended && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length > 0)
                    device.Run(line);
            }
        }
    }
}
