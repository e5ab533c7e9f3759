// Stand-in for the phone's home screen: starts the Android head's MainLauncher activity and hands
// standard input to the text screen (stubs/Mono.Android/TextScreen.cs).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Xamarin.Forms.Platform.Android;

namespace Launcher
{
    public static class Program
    {
        public static void Main() => Start(Console.In);

        public static void Start(TextReader input)
        {
            var activity = typeof(ValraNix.Droid.MainActivity).Assembly.GetTypes()
                .First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            TextScreen.Run(activity, input);
        }
    }
}
