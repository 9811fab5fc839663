using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls
{
    /// <summary>
    /// Base of the views that lay themselves out differently below a width threshold.
    /// </summary>
    public class SnappingUserControl : UserControl
    {
        public double VerticalThreshold
        {
            get { return (double)GetValue(VerticalThresholdProperty); }
            set { SetValue(VerticalThresholdProperty, value); }
        }

        static DependencyProperty VerticalThresholdProperty =
            DependencyProperty.Register("VerticalThreshold", typeof(double), typeof(SnappingUserControl), new PropertyMetadata(0d));
    }
}
