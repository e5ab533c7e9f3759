/*
 * Turns a bound value into true only when it is a sequence of objects with at least one item.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace ValraNix.Forms.Helpers
{
    /// <summary>
    /// True when the list holds an item.
    /// </summary>
    public class ListNotEmptyBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, or a value that isn't an IEnumerable<object>, gives false; Any needs only the
            // first item.
            return (value as IEnumerable<object>)?.Any() ?? false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
