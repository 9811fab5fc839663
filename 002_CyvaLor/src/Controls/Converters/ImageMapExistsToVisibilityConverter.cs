namespace CyvaLor.Controls.Converters
{
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Data;

    using CyvaLor.ViewModels;

    /// <summary>
    /// An image map with at least one region is Visible; none, or one without regions, Collapsed.
    /// </summary>
    public class ImageMapExistsToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            var map = value as ImageMapViewModel;

            return ( map != null ) && ( map.Rects != null ) && ( map.Rects.Count > 0 ) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new System.NotImplementedException( );
        }
    }
}
