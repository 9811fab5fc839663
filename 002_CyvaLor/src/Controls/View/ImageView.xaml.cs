/*
 * Loads its markup and exposes one setting, ShrinkToFit.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View
{
    public sealed partial class ImageView : UserControl
    {
        /// <summary>
        /// Defaults to true and has no change callback, so changing it runs no code in this class.
        /// </summary>
        public bool ShrinkToFit
        {
            get { return (bool)GetValue(ShrinkToFitProperty); }
            set { SetValue(ShrinkToFitProperty, value); }
        }

        static DependencyProperty ShrinkToFitProperty =
            DependencyProperty.Register("ShrinkToFit", typeof(bool), typeof(ImageView), new PropertyMetadata(true));

        public ImageView()
        {
            this.InitializeComponent();
        }
    }
}
