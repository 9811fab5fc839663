// Members the XAML compiler generates for MainPage.xaml: named fields and InitializeComponent.
namespace WelviLia
{
    partial class MainPage : global::Windows.UI.Xaml.Controls.Page
    {
        private global::WelviLia.MainPage ControlRoot;
        private global::Windows.UI.Xaml.Controls.Grid LayoutRoot;
        private global::Windows.UI.Xaml.Controls.Grid ContentActual;
        private global::WelviLia.Controls.QueryBar QueryBar;
        private global::Windows.UI.Xaml.Controls.ContentControl CurrentContentControl;
        private global::Windows.UI.Xaml.Controls.Grid ExtendedKeyboardView;
        private global::WelviLia.Controls.Keyboards.ExtendedKeyboard ExtKeyboardControl;
        private global::WelviLia.Controls.Keyboards.KeyboardTutorial KeyboardTutorial;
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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///MainPage.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}
