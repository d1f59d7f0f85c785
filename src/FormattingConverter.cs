namespace Collage {
    using System;
    using System.Windows.Data;

    /// <summary>
    /// A converter applying string formatting to arbitrary values.
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class FormattingConverter : IValueConverter {
        /// <summary>
        /// See <see cref="IValueConverter.Convert"/>.
        /// </summary>
        /// <param name="value">The object to format.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">The format string, or null.</param>
        /// <param name="culture">The format culture.</param>
        /// <returns>A formatted string.</returns>
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture) {
            // A string parameter is used as a composite format with the binding culture. For
            // example, "{0:F2}" with 3.14159 gives "3.14", or "3,14" under a comma-decimal
            // culture. Any other parameter falls back to ToString, and a null value to null.
            string val = parameter as string;
            if (val != null)
                return string.Format(culture, val, value);
            else
                return value?.ToString();
        }

        /// <summary>
        /// See <see cref="IValueConverter.ConvertBack"/>.
        /// Returns the value unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture) {
            // The target value goes back to the source untouched, so no parsing of the formatted
            // text happens.
            return value;
        }
    }
}
