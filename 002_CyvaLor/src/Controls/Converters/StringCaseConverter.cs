/*
 * Upper- or lower-cases a string by ToUpper, whose default false means lower case; any other
 * value, null included, passes through, and ConvertBack returns its input unchanged.
 */
namespace CyvaLor.Controls.Converters
{
    using Windows.UI.Xaml.Data;

    public class StringCaseConverter : IValueConverter
    {
        public bool ToUpper { get; set; }

        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            var text = value as string;
            if ( text == null )
                return value;

            // Both calls use the current culture's casing rules.
            return this.ToUpper ? text.ToUpper( ) : text.ToLower( );
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            return value;
        }
    }
}
