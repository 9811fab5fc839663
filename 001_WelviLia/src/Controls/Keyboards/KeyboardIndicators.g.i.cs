// Members the XAML compiler generates for KeyboardIndicators.xaml: named fields and InitializeComponent.
namespace WelviLia.Controls.Keyboards
{
    partial class KeyboardIndicators : global::Windows.UI.Xaml.Controls.UserControl
    {
        private global::WelviLia.Controls.Keyboards.KeyboardIndicators ControlRoot;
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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Controls/Keyboards/KeyboardIndicators.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}
