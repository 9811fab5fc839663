/*
 * No logic of its own; the constructor only loads its markup.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View.Examples
{
    public sealed partial class SectionView : UserControl
    {
        public SectionView()
        {
            this.InitializeComponent();
        }
    }
}
