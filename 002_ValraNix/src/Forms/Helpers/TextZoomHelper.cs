/*
 * Keeps a text zoom percentage in preferences, defaulting to 100, and updates it by scaling a
 * given zoom and clamping the result.
 */
using System;
using Xamarin.Essentials;

namespace ValraNix.Forms.Helpers
{
    public static class TextZoomHelper
    {
        private static string TextZoomPreference = "TextZoomPreference";

        public static int GetTextZoomPreference()
        {
            return Preferences.Get(TextZoomPreference, 100);
        }

        private static int GetTextZoomFromScale(double scale, int textZoom)
        {
            // Truncates and then clamps to 100–200; for example 150 × 1.5 = 225 becomes 200, and
            // 150 × 0.5 = 75 becomes 100.
            return Math.Min(200, Math.Max((int)(textZoom * scale), 100));
        }

        public static int SetTextZoomFromScale(double scale, int textZoom)
        {
            var newTextZoom = GetTextZoomFromScale(scale, textZoom);
            Preferences.Set(TextZoomPreference, newTextZoom);
            return newTextZoom;
        }
    }
}
