/*
 * Maps a boolean binding value to Visibility and back, with Invert flipping the mapping both ways.
 * Any value that is not a boxed true counts as false.
 */
namespace CyvaLor.Controls.Converters
{
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Data;

    public class BoolToVisibilityConverter : IValueConverter, IInvertable
    {
        public bool Invert { get; set; }

        public BoolToVisibilityConverter( )
        {
            this.Invert = false;
        }

        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            var val = ( ( value != null ) && ( value is bool ) && ( (bool)value ) ) ;

            // Example: true with Invert set gives true XOR true = false, so Collapsed.
            return val ^ this.Invert ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            var val = (Visibility)value;

            return (val == Visibility.Visible) ^ this.Invert;
        }
    }
}
