/*
 * Shows or hides an element through opacity: true gives 1.0, anything else 0.0, and Invert flips
 * it.
 */
namespace CyvaLor.Controls.Converters
{
    using Windows.UI.Xaml.Data;

    public class BoolToOpacityConverter : IValueConverter, IInvertable
    {
        public bool Invert { get; set; }

        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            var val = ( value is bool ) && ( (bool)value );

            return val ^ this.Invert ? 1.0 : 0.0;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            // Any opacity above zero, such as 0.5, reads back as true before Invert.
            return ( ( value is double ) && ( (double)value > 0 ) ) ^ this.Invert;
        }
    }
}
