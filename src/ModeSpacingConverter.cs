using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Data;

namespace Collage
{
    /// <summary>
    /// Contains the necessary code for converting <see cref="CanvasInteractionMode" /> values to
    /// strings that can be displayed on buttons.
    /// </summary>
    [ValueConversion(typeof(CanvasInteractionMode), typeof(String))]
    public class ModeSpacingConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null binding value maps to a null display string.
            if (value == null)
                return null;

            string returnString = null;

            // Compares references with the empty string; any other value that is not a
            // CanvasInteractionMode makes the cast below throw.
            if (value != "")
            {
                CanvasInteractionMode enumMode = (CanvasInteractionMode)value;
                returnString = InsertSpaces(enumMode.ToString());
            }

            return returnString;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            string sourceString = value as string;
            sourceString = RemoveSpaces(sourceString);

            // Enum.Parse throws for text that does not name a mode, and a null string throws in
            // RemoveSpaces first.
            CanvasInteractionMode mode = (CanvasInteractionMode)Enum.Parse(typeof(CanvasInteractionMode), sourceString);

            return mode;
        }

        /// <summary>
        /// Inserts spaces between capitalized letters in capitalized strings.
        /// </summary>
        private string InsertSpaces(string sourceString)
        {
            StringBuilder resultString = new StringBuilder();
            // Splits before each capital letter except the first one: "FreeDraw" becomes "Free"
            // and "Draw", which are joined back as "Free Draw".
            string[] substrings = System.Text.RegularExpressions.Regex.Split(sourceString, "(?<!^)(?=[A-Z])");

            for (int i = 0; i < substrings.Length; i++)
            {
                resultString.Append(substrings[i]);

                if (i < (substrings.Length - 1))
                    resultString.Append(' ');
            }

            return resultString.ToString();
        }

        /// <summary>
        /// Removes all spaces from the string.
        /// </summary>
        private string RemoveSpaces(string sourceString)
        {
            // Reverses InsertSpaces: "Free Draw" becomes "FreeDraw".
            return sourceString.Replace(" ", "");
        }
    }
}
