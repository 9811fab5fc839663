namespace CyvaLor.Controls.Converters
{
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Data;

    using CyvaLor.Core;

    /// <summary>
    /// Ignores the value and gives the style of the platform the app runs on.
    /// </summary>
    public class WindowsAppStyleConverter : IValueConverter
    {
        public Style DesktopStyle { get; set; }
        public Style PhoneStyle { get; set; }

        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            return Globals.IsWindowsPhoneApp ? this.PhoneStyle : this.DesktopStyle;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new System.NotImplementedException( );
        }
    }
}
