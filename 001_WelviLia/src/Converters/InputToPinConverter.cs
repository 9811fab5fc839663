/*
 * Converts a query into Start pin menu text or an icon, depending on whether that query is pinned.
 * Label chooses text over icon and Lowercase chooses the casing.
 */
using CyvaLor.Platform;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace WelviLia.Converters
{
    internal class InputToPinConverter : IValueConverter
    {
        public bool Label { get; set; }
        public bool Lowercase { get; set; }

        /// <summary>
        /// By default the converter returns capitalized text.
        /// </summary>
        public InputToPinConverter()
        {
            Label = true;
            Lowercase = false;
        }

        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            var pinText = Lowercase ? "pin to start" : "Pin to Start";
            var unpinText = Lowercase ? "unpin" : "Unpin from Start";
            if (Label)
            {
                // A non-string value, including null, gives the pin text or pin icon. A pinned
                // query gives the unpin text or unpin icon.
                if (!(value is string)) return pinText;
                return StartScreen.IsQueryPinned((string)value) ? unpinText : pinText;
            }
            // Icon
            if (!(value is string)) return new SymbolIcon(Symbol.Pin);
            return StartScreen.IsQueryPinned((string)value) ?
                new SymbolIcon(Symbol.UnPin) : new SymbolIcon(Symbol.Pin);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new System.NotImplementedException();
        }
    }
}
