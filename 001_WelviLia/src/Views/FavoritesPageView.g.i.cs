// Members the XAML compiler generates for FavoritesPageView.xaml: named fields and InitializeComponent.
namespace WelviLia.Views
{
    partial class FavoritesPageView : global::Windows.UI.Xaml.Controls.UserControl
    {
        private global::WelviLia.Views.FavoritesPageView ControlRoot;
        private global::Windows.UI.Xaml.Style TitleTextStyle;
        private global::Windows.UI.Xaml.Controls.Grid favoritegrid;
        private global::Windows.UI.Xaml.Controls.GridView favoritesgridview;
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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/FavoritesPageView.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}
