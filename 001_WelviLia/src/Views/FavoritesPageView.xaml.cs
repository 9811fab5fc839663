/*
 * Code-behind for a user control whose content and behaviour come entirely from its XAML. The
 * constructor only builds that markup.
 */
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;

namespace WelviLia.Views
{
    public sealed partial class FavoritesPageView : UserControl
    {
        public FavoritesPageView()
        {
            this.InitializeComponent();
        }
    }
}
