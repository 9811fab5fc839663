/*
 * Has no logic of its own; the constructor only loads its markup.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls
{
    public sealed partial class RecalculatingControl : UserControl
    {
        public RecalculatingControl()
        {
            this.InitializeComponent();
        }
    }
}
