/*
 * Turns a millisecond count into a TimeSpan string in whole seconds for data binding, and parses
 * such a string back into milliseconds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;

namespace Collage
{
    [ValueConversion(typeof(double), typeof(string))]
    public class MillisecondsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double valueAsDouble = ((double)value);
            // Subtracting the remainder drops the sub-second part: 65432.7 becomes 65000, which
            // formats as "00:01:05".
            valueAsDouble -= valueAsDouble % 1000; // Get rid of millisecond
            TimeSpan valueAsTimeSpan = TimeSpan.FromMilliseconds(valueAsDouble);
            return (valueAsTimeSpan).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any fractional seconds in the string survive as milliseconds here.
            return TimeSpan.Parse((string)value).TotalMilliseconds;
        }

    }
}
