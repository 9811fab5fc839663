namespace CyvaLor.Controls.Converters
{
    using Windows.UI.Xaml.Data;
    using Windows.UI.Xaml.Media;

    using CyvaLor.Core;

    /// <summary>
    /// Ignores the value and gives the image of the platform the app runs on.
    /// </summary>
    public class WindowsAppImageSourceConverter : IValueConverter
    {
        public ImageSource DesktopSource { get; set; }
        public ImageSource PhoneSource { get; set; }

        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            return Globals.IsWindowsPhoneApp ? this.PhoneSource : this.DesktopSource;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new System.NotImplementedException( );
        }
    }
}
