/*
 * Has no logic of its own; the constructor only loads markup.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View.Examples
{
    public sealed partial class RootSectionLinkView : UserControl
    {
        public RootSectionLinkView()
        {
            this.InitializeComponent();
        }
    }
}
