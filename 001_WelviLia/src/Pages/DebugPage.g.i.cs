// Members the XAML compiler generates for DebugPage.xaml: named fields and InitializeComponent.
namespace WelviLia.Pages
{
    partial class DebugPage : global::Windows.UI.Xaml.Controls.Page
    {
        private global::Windows.UI.Xaml.Controls.ToggleSwitch LogToggle;
        private global::Windows.UI.Xaml.Controls.ToggleSwitch LogSingleQueryToggle;
        private global::Windows.UI.Xaml.Controls.Button ClearLog;
        private global::Windows.UI.Xaml.Controls.Button EmailLog;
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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Pages/DebugPage.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}
