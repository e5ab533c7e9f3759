using System;
using System.Globalization;
using Xamarin.Forms;

namespace ValraNix.Forms.Helpers
{
    /// <summary>
    /// From IsFavorite: the Material Icons star, or the empty star.
    /// </summary>
    public class FavoriteIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isFavorite && isFavorite ? "\ue838" : "\ue83a";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
