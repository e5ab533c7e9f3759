using System;
using System.Globalization;
using Xamarin.Forms;

namespace ValraNix.Forms.Helpers
{
    /// <summary>
    /// From the view mode, "grid" or "list": the Material Icons glyph of the other layout, which the icon switches to.
    /// </summary>
    public class ViewModeIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as string) == "list" ? "\ue8f0" : "\ue8ef";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
