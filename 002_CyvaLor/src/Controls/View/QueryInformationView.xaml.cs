/*
 * Contains no logic of its own; its constructor only loads markup.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View
{
    public sealed partial class QueryInformationView : UserControl
    {
        public QueryInformationView()
        {
            this.InitializeComponent();
        }
    }
}
