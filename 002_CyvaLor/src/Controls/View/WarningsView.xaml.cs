/*
 * Code-behind for a user control that is defined wholly by its XAML.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View
{
    public sealed partial class WarningsView : UserControl
    {
        public WarningsView()
        {
            this.InitializeComponent();
        }
    }
}
