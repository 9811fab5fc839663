// Members the XAML compiler generates for FavoritesItemPhoneView.xaml: named fields and InitializeComponent.
namespace WelviLia.Controls.View
{
    partial class FavoritesItemPhoneView : global::Windows.UI.Xaml.Controls.UserControl
    {
        private global::WelviLia.Controls.View.FavoritesItemPhoneView ControlRoot;
        private global::Windows.UI.Xaml.Controls.TextBlock ItemsTextBlock;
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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Controls/View/FavoritesItemPhoneView.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}
