using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace CyvaLor.Controls
{
    public static class ControlUtilities
    {
        /// <summary>
        /// Finds the element, the child itself or one below it, on which the property is set;
        /// null when none has it. Item containers carry the property on their template's root.
        /// </summary>
        public static DependencyObject CheckChildForProperty(DependencyObject element, DependencyProperty dp)
        {
            if (element == null)
                return null;
            if (element.ReadLocalValue(dp) != DependencyProperty.UnsetValue)
                return element;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var found = CheckChildForProperty(VisualTreeHelper.GetChild(element, i), dp);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
