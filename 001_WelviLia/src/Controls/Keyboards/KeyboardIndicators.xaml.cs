#pragma warning disable 1591

namespace WelviLia.Controls.Keyboards
{
    using Windows.Devices.Input;
    using Windows.Foundation;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Controls.Primitives;
    using Windows.UI.Xaml.Data;
    using Windows.UI.Xaml.Input;
    using Windows.UI.Xaml.Media;
    using Windows.UI.Xaml.Media.Animation;

    /// <summary>
    /// Visual indicators for a keyboard page.
    /// </summary>
    public sealed partial class KeyboardIndicators : UserControl
    {
        /// <summary>
        /// Static dependency property defining the height of the light.
        /// </summary>
        private static readonly DependencyProperty LightHeightProperty =
            DependencyProperty.Register("LightHeight", typeof(double),
                typeof(KeyboardIndicators),
                new PropertyMetadata(8.0));

        /// <summary>
        /// Static dependency property defining the width of the light.
        /// </summary>
        private static readonly DependencyProperty LightWidthProperty =
            DependencyProperty.Register("LightWidth", typeof(double),
                typeof(KeyboardIndicators),
                new PropertyMetadata(8.0));

        /// <summary>
        /// Static dependency property defining the margin of the light.
        /// </summary>
        private static readonly DependencyProperty LightMarginProperty =
            DependencyProperty.Register("LightMargin", typeof(Thickness),
                typeof(KeyboardIndicators),
                new PropertyMetadata(new Thickness(0)));

        /// <summary>
        /// Static dependency property defining the currently selected index of the control.
        /// </summary>
        private static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int),
                typeof(KeyboardIndicators),
                new PropertyMetadata(0));

        /// <summary>
        /// Initializes a new instance of the KeyboardIndicators class.
        /// </summary>
        public KeyboardIndicators()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the height of the light.
        /// </summary>
        public double LightHeight
        {
            // Height and width both default to 8.0, so a light is square until one of them is set.
            get { return (double)GetValue(LightHeightProperty); }
            set { SetValue(LightHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the light.
        /// </summary>
        public double LightWidth
        {
            get { return (double)GetValue(LightWidthProperty); }
            set { SetValue(LightWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the margin of the light.
        /// </summary>
        public Thickness LightMargin
        {
            // The margin applies to each light; the default is zero on all sides, so lights touch
            // unless a margin is set.
            get { return (Thickness)GetValue(LightMarginProperty); }
            set { SetValue(LightMarginProperty, value); }
        }

        /// <summary>
        /// Gets or sets the currently selected index of the control.
        /// </summary>
        public int SelectedIndex
        {
            // The index is not clamped to the number of lights; a binding may set any int, and the
            // default is 0.
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>
        /// Handles the PointerReleased events.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The arguments of the associated event.</param>
        private void Rectangle_PointerReleased(object sender, PointerRoutedEventArgs e)
        {
            // Only non-touch releases change the page here, so touch input selects nothing through
            // this handler.
            if (e.Pointer.PointerDeviceType != PointerDeviceType.Touch)
            {
                FrameworkElement light = sender as FrameworkElement;
                // The tapped light's Grid column is its page index, so each light must sit in the
                // column that matches its page; a sender that is not a FrameworkElement would
                // throw here.
                this.SelectedIndex = (int)light.GetValue(Grid.ColumnProperty);
            }
        }
    }
}
