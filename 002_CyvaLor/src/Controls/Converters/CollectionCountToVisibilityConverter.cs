/*
 * Maps whether a bound collection has items to Visibility, so a list is shown only when it has
 * content.
 */
namespace CyvaLor.Controls.Converters
{
    using System.Collections;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Data;

    /// <summary>
    /// A collection with items is Visible; null or empty is Collapsed, unless inverted.
    /// </summary>
    public class CollectionCountToVisibilityConverter : IValueConverter, IInvertable
    {
        public bool Invert { get; set; }

        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            // Anything not an ICollection, such as a lazy IEnumerable, counts as empty.
            var list = value as ICollection;
            var val = ( list != null ) && ( list.Count > 0 );

            return val ^ this.Invert ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            // Only one-way bindings can use it; converting back throws.
            throw new System.NotImplementedException( );
        }
    }
}
