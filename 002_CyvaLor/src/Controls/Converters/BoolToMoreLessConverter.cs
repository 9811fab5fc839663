/*
 * Turns a boolean into a toggle's label, true giving "less" and anything else "more"; Invert swaps
 * both directions.
 */
namespace CyvaLor.Controls.Converters
{
    using Windows.UI.Xaml.Data;

    /// <summary>
    /// An expanded item offers "less", a collapsed one "more".
    /// </summary>
    public class BoolToMoreLessConverter : IValueConverter, IInvertable
    {
        public bool Invert { get; set; }

        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            var val = ( value is bool ) && ( (bool)value );

            return val ^ this.Invert ? "less" : "more";
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            // Any text but "less" reads back as false before Invert applies; a non-string value
            // fails the cast.
            return ( (string)value == "less" ) ^ this.Invert;
        }
    }
}
