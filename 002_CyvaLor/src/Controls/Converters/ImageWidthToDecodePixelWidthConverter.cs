namespace CyvaLor.Controls.Converters
{
    using System;
    using Windows.UI.Xaml.Data;

    using CyvaLor.WebCore;

    /// <summary>
    /// An image's width in view pixels to the width to decode it at on this screen.
    /// </summary>
    public class ImageWidthToDecodePixelWidthConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            if ( value == null )
                return 0;

            var width = System.Convert.ToDouble( value, System.Globalization.CultureInfo.InvariantCulture );

            return (int)Math.Round( width * ( QueryBuilder.Instance.ScaleFactor ?? 1 ) );
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new NotImplementedException( );
        }
    }
}
