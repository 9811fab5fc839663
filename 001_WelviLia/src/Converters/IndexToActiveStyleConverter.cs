/*
 * Returns ActiveStyle when a bound index equals the converter parameter and InactiveStyle
 * otherwise.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace WelviLia.Converters
{
    public class IndexToActiveStyleConverter : IValueConverter
    {
        public Style ActiveStyle { get; set; }
        public Style InactiveStyle { get; set; }

        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            // The value must be a boxed int and the parameter convertible to int, such as the XAML
            // string "2". Index 2 then yields ActiveStyle.
            var index = (int)value;
            return index != System.Convert.ToInt32(parameter) ? InactiveStyle : ActiveStyle;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
