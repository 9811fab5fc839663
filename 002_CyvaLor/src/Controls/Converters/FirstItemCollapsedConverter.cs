namespace CyvaLor.Controls.Converters
{
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Data;

    /// <summary>
    /// Hides what goes before the first item of a list (a separator, say): index 0 is Collapsed,
    /// any other index Visible.
    /// </summary>
    public class FirstItemCollapsedConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            return ( value is int ) && ( (int)value == 0 ) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new System.NotImplementedException( );
        }
    }
}
