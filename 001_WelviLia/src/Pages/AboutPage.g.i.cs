// Members the XAML compiler generates for AboutPage.xaml: named fields and InitializeComponent.
namespace WelviLia.Pages
{
    partial class AboutPage : global::Windows.UI.Xaml.Controls.Page
    {
        private global::WelviLia.Pages.AboutPage ControlRoot;
        private global::Windows.UI.Xaml.Controls.Grid LayoutRoot;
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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Pages/AboutPage.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}
