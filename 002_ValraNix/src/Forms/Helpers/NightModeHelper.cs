/*
 * Switches the app between dark and bright color sets and keeps the choice in device preferences.
 * GetColorDictionary builds a new dictionary from whichever key map IsNightMode selects.
 * SetNightMode and ToggleNightMode save the flag and then broadcast a message so listeners can
 * rebuild their colors.
 */
using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ValraNix.Forms.Helpers
{
    public static class NightModeHelper
    {
        private static Dictionary<string, string> DarkColors = new Dictionary<string, string>()
        {
            { "PrimaryColor", "PrimaryColor" },
            { "SecondaryColor", "SecondaryColor" },
            { "BackgroundColor", "BackgroundColor" },
            { "PrimaryTextColor", "PrimaryTextColor" },
            { "BarBackgroundColor", "BarBackgroundColor" }
        };

        private static Dictionary<string, string> BrightColors = new Dictionary<string, string>()
        {
            { "PrimaryColor", "BrightPrimaryColor" },
            { "SecondaryColor", "BrightSecondaryColor" },
            { "BackgroundColor", "BrightBackgroundColor" },
            { "PrimaryTextColor", "BrightPrimaryTextColor" },
            { "BarBackgroundColor", "BrightBarBackgroundColor" }
        };


        public static string NightModePreference = "NightMode";

        public static ResourceDictionary GetColorDictionary()
        {
            var colorSwitch = IsNightMode() ? DarkColors : BrightColors;
            var dict = new ResourceDictionary();

            foreach (var colors in colorSwitch)
            {
                // Each value is looked up in Application.Current.Resources, so every mapped name
                // must already exist there; in bright mode, for example, the value of
                // BrightPrimaryColor is stored under PrimaryColor.
                dict.Add(colors.Key, Application.Current.Resources[colors.Value]);
            }

            return dict;
        }

        public static bool IsNightMode()
        {
            // Defaults to true, so night mode is on until the user changes it.
            return Preferences.Get(NightModePreference, true);
        }

        public static void SetNightMode(bool on)
        {
            Preferences.Set(NightModePreference, on);

            // The message name is the preference key, and it is sent after saving, so IsNightMode
            // already returns the new value when the message arrives.
            MessagingCenter.Send(new object(), NightModePreference);
        }

        public static void ToggleNightMode()
        {
            SetNightMode(!IsNightMode());
        }

        public static string GetNightModeMenuTitle()
        {
            return IsNightMode() ? "Désactiver le mode nuit" : "Activer le mode nuit";
        }
    }
}
