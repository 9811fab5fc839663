/*
 * Has no logic of its own; the constructor only loads markup.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View
{
    public sealed partial class GeneralizationView : UserControl
    {
        public GeneralizationView()
        {
            this.InitializeComponent();
        }
    }
}
