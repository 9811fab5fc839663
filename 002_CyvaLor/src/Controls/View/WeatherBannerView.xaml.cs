/*
 * A user control with no logic beyond loading its XAML markup.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View
{
    public sealed partial class WeatherBannerView : UserControl
    {
        public WeatherBannerView()
        {
            this.InitializeComponent();
        }
    }
}
