// Stand-in for the part of Xamarin.Essentials that a phone supplies (Preferences, DeviceInfo,
// Browser, Launcher, Platform.Init), with the real package's identity (Xamarin.Essentials,
// 1.0.0.0, no key), signatures and enum values. Preferences live in memory for the run; an opened
// link is shown on the screen as "browser: URL".
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>
        /// Does nothing here. Essentials keeps the activity for later calls that need it.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle)
        {
        }
    }

    public enum PermissionStatus
    {
        Unknown = 0,
        Denied = 1,
        Disabled = 2,
        Granted = 3,
        Restricted = 4
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;

        DevicePlatform(string name) => this.name = name;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => name == other.name;
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
    }

    public static class Preferences
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Read<T>(string key, T defaultValue) => values.TryGetValue(key, out var value) && value is T found ? found : defaultValue;

        public static string Get(string key, string defaultValue) => Read(key, defaultValue);
        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue);
        public static int Get(string key, int defaultValue) => Read(key, defaultValue);
        public static void Set(string key, string value) => values[key] = value;
        public static void Set(string key, bool value) => values[key] = value;
        public static void Set(string key, int value) => values[key] = value;
        public static void Clear() => values.Clear();
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred = 0,
        External = 1
    }

    public enum BrowserTitleMode
    {
        Default = 0,
        Show = 1,
        Hide = 2
    }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }
        public BrowserTitleMode TitleMode { get; set; }
    }

    public static class Browser
    {
        /// <summary>
        /// The options are ignored here. Essentials uses LaunchMode to choose between an in-app
        /// browser tab and an external browser.
        /// </summary>
        public static Task OpenAsync(string uri, BrowserLaunchOptions options)
        {
            Console.WriteLine("browser: " + uri);
            return Task.CompletedTask;
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri) => Browser.OpenAsync(uri.ToString(), null);
    }
}
