namespace CyvaLor.Controls.Converters
{
    using System;
    using Windows.UI.Xaml.Data;

    /// <summary>
    /// The copyright line of a result, dated by the year the result was computed.
    /// </summary>
    public class DateTimeToCopyrightStringConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            var year = ( value is DateTime ) && ( (DateTime)value != default( DateTime ) ) ? ( (DateTime)value ).Year : DateTime.Now.Year;

            return "\u00A9 " + year + " WelviLia";
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new NotImplementedException( );
        }
    }
}
