/*
 * A user control whose code-behind only loads its XAML and declares three dependency properties,
 * so layout choices can be bound or styled from outside: a double threshold defaulting to 0 and
 * two flags defaulting to false.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls
{
    public sealed partial class BreadcrumbControl : UserControl
    {
        public double VerticalThreshold
        {
            get { return (double)GetValue(VerticalThresholdProperty); }
            set { SetValue(VerticalThresholdProperty, value); }
        }

        /// <summary>
        /// Registered with the wrapper's name and owner type; bindings and styles set the value
        /// through this field rather than the wrapper, so the wrapper must stay free of logic.
        /// </summary>
        static DependencyProperty VerticalThresholdProperty =
            DependencyProperty.Register("VerticalThreshold", typeof(double), typeof(BreadcrumbControl), new PropertyMetadata(0d));

        public bool IsVertical
        {
            get { return (bool)GetValue(IsVerticalProperty); }
            set { SetValue(IsVerticalProperty, value); }
        }

        static DependencyProperty IsVerticalProperty =
            DependencyProperty.Register("IsVertical", typeof(bool), typeof(BreadcrumbControl), new PropertyMetadata(false));

        public bool UseCollapsedBreadcrumb
        {
            get { return (bool)GetValue(UseCollapsedBreadcrumbProperty); }
            set { SetValue(UseCollapsedBreadcrumbProperty, value); }
        }

        static DependencyProperty UseCollapsedBreadcrumbProperty =
            DependencyProperty.Register("UseCollapsedBreadcrumb", typeof(bool), typeof(BreadcrumbControl), new PropertyMetadata(false));

        public BreadcrumbControl()
        {
            this.InitializeComponent();
        }
    }
}
