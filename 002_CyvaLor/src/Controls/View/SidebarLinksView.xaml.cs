/*
 * A user control whose entire content is defined in its XAML.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View
{
    public sealed partial class SidebarLinksView : UserControl
    {
        public SidebarLinksView()
        {
            this.InitializeComponent();
        }
    }
}
