namespace CyvaLor.Controls.Converters
{
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Data;

    /// <summary>
    /// Null is Collapsed, anything else Visible; with StringTest an empty or blank string counts
    /// as null too.
    /// </summary>
    public class NullToVisibilityConverter : IValueConverter, IInvertable
    {
        public bool Invert { get; set; }

        public bool StringTest { get; set; }

        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            var isNull = ( value == null ) || ( this.StringTest && ( value is string ) && string.IsNullOrWhiteSpace( (string)value ) );

            return !isNull ^ this.Invert ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new System.NotImplementedException( );
        }
    }
}
