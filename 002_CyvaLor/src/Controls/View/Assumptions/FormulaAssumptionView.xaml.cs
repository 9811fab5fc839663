/*
 * Carries no logic of its own; its constructor only loads the markup.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View.Assumptions
{
    public sealed partial class FormulaAssumptionView : UserControl
    {
        public FormulaAssumptionView()
        {
            this.InitializeComponent();
        }
    }
}
