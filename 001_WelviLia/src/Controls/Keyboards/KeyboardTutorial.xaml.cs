namespace WelviLia.Controls.Keyboards
{
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;

    /// <summary>
    /// First-time hint over the extended keyboard; the page hides it when it is tapped.
    /// </summary>
    public sealed partial class KeyboardTutorial : UserControl
    {
        public KeyboardTutorial()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shows the hint and fades it in.
        /// </summary>
        public void Begin()
        {
            this.Visibility = Visibility.Visible;
            this.TutorialAnimation.Begin();
        }
    }
}
