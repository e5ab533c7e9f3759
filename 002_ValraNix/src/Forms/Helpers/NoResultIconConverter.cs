using System;
using System.Globalization;
using Xamarin.Forms;

namespace ValraNix.Forms.Helpers
{
    /// <summary>
    /// From the list's filter: the Material Icons empty star for the favourites, else a sad face.
    /// </summary>
    public class NoResultIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as string) == "fav" ? "\ue83a" : "\ue811";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
