/*
 * A plain user control; its XAML markup supplies all of its content.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View
{
    public sealed partial class SourceView : UserControl
    {
        public SourceView()
        {
            this.InitializeComponent();
        }
    }
}
