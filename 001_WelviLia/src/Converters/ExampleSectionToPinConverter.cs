/*
 * Converts an example section name into the Start pin menu text or icon, depending on whether that
 * section is already pinned. Label chooses text over icon.
 */
using CyvaLor.Platform;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace WelviLia.Converters
{
    internal class ExampleSectionToPinConverter : IValueConverter
    {
        public bool Label { get; set; }

        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            if (Label)
            {
                // A non-string value, including null, shows the unpinned state: "Pin to Start" or
                // the pin icon.
                if (!(value is string)) return "Pin to Start";
                return StartScreen.IsExampleSectionPinned((string)value) ? "Unpin from Start" : "Pin to Start";
            }
            // Icon
            if (!(value is string)) return new SymbolIcon(Symbol.Pin);
            return StartScreen.IsExampleSectionPinned((string)value) ?
                new SymbolIcon(Symbol.UnPin) : new SymbolIcon(Symbol.Pin);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new System.NotImplementedException();
        }
    }
}
