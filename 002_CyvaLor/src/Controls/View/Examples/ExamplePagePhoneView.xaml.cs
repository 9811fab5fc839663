/*
 * No logic of its own here; the constructor only loads the markup.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View.Examples
{
    public sealed partial class ExamplePagePhoneView : UserControl
    {
        public ExamplePagePhoneView()
        {
            this.InitializeComponent();
        }
    }
}
