// Members the XAML compiler generates for HomePageView.xaml: named fields and InitializeComponent.
namespace WelviLia.Views
{
    partial class HomePageView : global::Windows.UI.Xaml.Controls.UserControl
    {
        private global::WelviLia.Views.HomePageView ControlRoot;
        private global::Windows.UI.Xaml.Style MoreButtonStyle;
        private global::Windows.UI.Xaml.Style PivotHeaderStyle;
        private global::Windows.UI.Xaml.Controls.Grid homegrid;
        private global::Windows.UI.Xaml.Controls.Pivot PivotRoot;
        private global::Windows.UI.Xaml.Controls.GridView ExamplesGrid;
        private global::Windows.UI.Xaml.Controls.ListView FavoritesList;
        private global::Windows.UI.Xaml.Controls.Button MoreFavorites;
        private global::Windows.UI.Xaml.Controls.ListView HistoryList;
        private global::Windows.UI.Xaml.Controls.Button MoreHistory;
        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent()
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/HomePageView.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}
