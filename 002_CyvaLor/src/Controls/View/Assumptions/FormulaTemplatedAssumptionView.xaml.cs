/*
 * Contains no logic of its own; the constructor does nothing but load the markup.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View.Assumptions
{
    public sealed partial class FormulaTemplatedAssumptionView : UserControl
    {
        public FormulaTemplatedAssumptionView()
        {
            this.InitializeComponent();
        }
    }
}
