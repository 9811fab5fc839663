// Members the XAML compiler generates for SettingsPage.xaml: named fields and InitializeComponent.
namespace WelviLia.Pages
{
    partial class SettingsPage : global::Windows.UI.Xaml.Controls.Page
    {
        private global::Windows.UI.Xaml.Controls.Grid LayoutRoot;
        private global::Windows.UI.Xaml.Controls.ScrollViewer ContentRoot;
        private global::Windows.UI.Xaml.Controls.ToggleSwitch keyboardEnabled;
        private global::Windows.UI.Xaml.Controls.Slider fontSize;
        private global::Windows.UI.Xaml.Controls.ComboBox unitsDropdown;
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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Pages/SettingsPage.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}
