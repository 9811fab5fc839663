/*
 * Gives the first element of any enumerable, or null when the value is not enumerable or has no
 * elements; a string counts as enumerable, so "abc" gives the character 'a'.
 */
namespace CyvaLor.Controls.Converters
{
    using System.Collections;
    using Windows.UI.Xaml.Data;

    public class FirstItemInListConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            var list = value as IEnumerable;
            if ( list == null )
                return null;

            // The loop returns on its first pass, so only one element is ever read.
            foreach ( var item in list )
                return item;

            return null;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new System.NotImplementedException( );
        }
    }
}
