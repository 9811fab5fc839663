// Members the XAML compiler generates for ExtendedKeyboard.xaml: named fields and InitializeComponent.
namespace WelviLia.Controls.Keyboards
{
    partial class ExtendedKeyboard : global::Windows.UI.Xaml.Controls.UserControl
    {
        private global::WelviLia.Controls.Keyboards.ExtendedKeyboard ControlRoot;
        private global::Windows.UI.Xaml.Controls.FlipView FlipPanel;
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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Controls/Keyboards/ExtendedKeyboard.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}
