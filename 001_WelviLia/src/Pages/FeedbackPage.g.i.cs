// Members the XAML compiler generates for FeedbackPage.xaml: named fields and InitializeComponent.
namespace WelviLia.Pages
{
    partial class FeedbackPage : global::Windows.UI.Xaml.Controls.Page
    {
        private global::WelviLia.Pages.FeedbackPage ControlRoot;
        private global::Windows.UI.Xaml.Controls.Grid LayoutRoot;
        private global::Windows.UI.Xaml.Controls.ScrollViewer ContentRoot;
        private global::Windows.UI.Xaml.Controls.TextBox CommentsField;
        private global::Windows.UI.Xaml.Controls.TextBox EmailField;
        private global::Windows.UI.Xaml.Controls.TextBox NameField;
        private global::Windows.UI.Xaml.Controls.TextBox OccupationField;
        private global::Windows.UI.Xaml.Controls.TextBox OrganizationField;
        private global::Windows.UI.Xaml.Controls.TextBox CountryField;
        private global::Windows.UI.Xaml.Controls.StackPanel sendProgress;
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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Pages/FeedbackPage.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}
