// Members the XAML compiler generates for HistoryPageView.xaml: named fields and InitializeComponent.
namespace WelviLia.Views
{
    partial class HistoryPageView : global::Windows.UI.Xaml.Controls.UserControl
    {
        private global::WelviLia.Views.HistoryPageView ControlRoot;
        private global::Windows.UI.Xaml.Style TitleTextStyle;
        private global::Windows.UI.Xaml.Controls.ItemsControl HistoryMonths;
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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/HistoryPageView.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}
