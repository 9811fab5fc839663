// Members the XAML compiler generates for QueryBar.xaml: named fields and InitializeComponent.
namespace WelviLia.Controls
{
    partial class QueryBar : global::Windows.UI.Xaml.Controls.UserControl
    {
        private global::WelviLia.Controls.QueryBar ControlRoot;
        private global::Windows.UI.Xaml.Controls.TextBox QueryBox;
        private global::Windows.UI.Xaml.Controls.Button QueryEquals;
        private global::Windows.UI.Xaml.Controls.Button FavoritesButton;
        private global::Windows.UI.Xaml.Controls.Button InfoButton;
        private global::Windows.UI.Xaml.Controls.Primitives.Popup InfoPopup;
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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Controls/QueryBar.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}
