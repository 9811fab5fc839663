/*
 * Holds no logic of its own; its constructor only loads the markup.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View.Examples
{
    public sealed partial class RootSectionLinkPhoneView : UserControl
    {
        public RootSectionLinkPhoneView()
        {
            this.InitializeComponent();
        }
    }
}
