// Stand-in for the members of Mono.Android that the Android head calls. Build.VERSION.Release is
// the environment variable ANDROID_VERSION, "13" when unset.
using System;

namespace Android.Content
{
    public class Context
    {
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public class Build
    {
        public class VERSION
        {
            public static string Release => Environment.GetEnvironmentVariable("ANDROID_VERSION") ?? "13";
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Android.Content.Context
    {
        /// <summary>
        /// Empty here; Android's Activity.OnCreate does the activity's setup, and overrides must
        /// call it.
        /// </summary>
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        internal void Create() => OnCreate(null);
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
