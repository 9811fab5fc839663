/*
 * The code-behind only loads the XAML and adds no behavior of its own.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View
{
    public sealed partial class SiteBannerView : UserControl
    {
        public SiteBannerView()
        {
            this.InitializeComponent();
        }
    }
}
