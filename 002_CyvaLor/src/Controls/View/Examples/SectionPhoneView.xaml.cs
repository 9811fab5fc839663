/*
 * Has no logic of its own; its constructor loads the markup.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View.Examples
{
    public sealed partial class SectionPhoneView : UserControl
    {
        public SectionPhoneView()
        {
            this.InitializeComponent();
        }
    }
}
