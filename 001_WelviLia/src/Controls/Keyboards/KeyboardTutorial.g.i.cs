// Members the XAML compiler generates for KeyboardTutorial.xaml: named fields and InitializeComponent.
namespace WelviLia.Controls.Keyboards
{
    partial class KeyboardTutorial : global::Windows.UI.Xaml.Controls.UserControl
    {
        private global::WelviLia.Controls.Keyboards.KeyboardTutorial ControlRoot;
        private global::Windows.UI.Xaml.Media.Animation.Storyboard TutorialAnimation;
        private global::Windows.UI.Xaml.Controls.Grid TutorialPanel;
        private global::Windows.UI.Xaml.Controls.TextBlock TutorialText;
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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Controls/Keyboards/KeyboardTutorial.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}
