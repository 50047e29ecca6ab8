/*
 * Returns a new list holding the items of the first bound value, which must be an object array,
 * with each later bound value removed; null values are skipped. ConvertBack is not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace Horoscope
{
    public sealed class ComboBoxItemSourceFilter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object toBeRemoved = null;
            // A value other than object[] at index 0 throws InvalidCastException. List.Remove
            // drops only the first equal entry, so a duplicate in the source stays.
            var sourceItems = new List<object>((IEnumerable<object>)(object[])values[0]);
            foreach (var item in values.Skip(1))
            {
                toBeRemoved = item;
                if (toBeRemoved != null)
                    sourceItems.Remove(toBeRemoved);
            }
            return sourceItems;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
