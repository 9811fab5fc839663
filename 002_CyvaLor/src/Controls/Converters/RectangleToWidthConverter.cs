/*
 * Binding converter that turns a Rectangle into its current rendered width, for XAML bindings that
 * need a shape's measured size.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;

namespace CyvaLor.Controls.Converters {
    public class RectangleToWidthConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            Double width = 0;

            // Any value that is not a Rectangle, including null, yields a width of 0.
            Rectangle r = value as Rectangle;
            if (r != null)
            {
                width = r.ActualWidth;
            }

            return width;
        }

        /// <summary>
        /// Converting back ignores the width and returns a new, empty Rectangle.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return new Windows.UI.Xaml.Shapes.Rectangle();
        }
    }
}
