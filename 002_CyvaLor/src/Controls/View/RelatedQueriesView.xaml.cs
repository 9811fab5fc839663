/*
 * Plain user control whose content all comes from its XAML markup.
 */
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View
{
    public sealed partial class RelatedQueriesView : UserControl
    {
        /// <summary>
        /// XAML type metadata creates this view through this parameterless constructor.
        /// </summary>
        public RelatedQueriesView()
        {
            this.InitializeComponent();
        }
    }
}
