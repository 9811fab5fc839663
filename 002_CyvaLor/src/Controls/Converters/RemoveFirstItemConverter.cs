/*
 * Copies an enumerable into a new list that lacks its first element, or gives null when the value
 * is not enumerable.
 */
namespace CyvaLor.Controls.Converters
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Windows.UI.Xaml.Data;

    public class RemoveFirstItemConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            var list = value as IEnumerable;
            if ( list == null )
                return null;

            // Cast lets a non-generic sequence go through LINQ; an empty or one-element input
            // gives an empty list, and the copy does not follow later changes to the source.
            return new List<object>( list.Cast<object>( ).Skip( 1 ) );
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new System.NotImplementedException( );
        }
    }
}
