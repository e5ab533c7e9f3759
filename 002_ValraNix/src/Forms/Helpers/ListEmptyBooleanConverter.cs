/*
 * Turns a bound value into true when it holds no items, and also when it is null or not a sequence
 * of objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace ValraNix.Forms.Helpers
{
    /// <summary>
    /// True when the list is empty or missing.
    /// </summary>
    public class ListEmptyBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as-cast gives null for null or a list of value types such as ints, so those give
            // true.
            return !(value as IEnumerable<object>)?.Any() ?? true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
