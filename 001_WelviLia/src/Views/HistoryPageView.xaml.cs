/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using Windows.UI.Xaml.Controls;

namespace WelviLia.Views
{
    public sealed partial class HistoryPageView : UserControl
    {
        public HistoryPageView()
        {
            this.InitializeComponent();
        }
    }
}
