/*
 * Lower-cases a string with the current culture's rules; any other value, null included, passes
 * through, and ConvertBack returns its input unchanged.
 */
namespace CyvaLor.Controls.Converters
{
    using Windows.UI.Xaml.Data;

    public class ToLowerCaseConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            var text = value as string;
            return text == null ? value : text.ToLower( );
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            return value;
        }
    }
}
