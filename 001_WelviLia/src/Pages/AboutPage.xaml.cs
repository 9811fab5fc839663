/*
 * Shows an about page that exposes the app version as a property and routes each button to an
 * AppEnvironment helper or an external web page. While the page is the navigation target, it
 * listens to the phone's hardware back button. The back handler acts only when the root frame is
 * showing this page and has a back entry. Between Loaded and Unloaded, a Resuming handler
 * reattaches the back-button subscription after the app resumes.
 */
using System;
using WelviLia.Pages;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using CyvaLor;
using CyvaLor.WebCore;

namespace WelviLia.Pages
{
    public sealed partial class AboutPage : Page
    {
        public AboutPage()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // The event is static, so the subscription is paired with the removal in
            // OnNavigatedFrom to stop presses reaching this page after it is left.
            Windows.Phone.UI.Input.HardwareButtons.BackPressed += AboutPage_BackPressed;

            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            Windows.Phone.UI.Input.HardwareButtons.BackPressed -= AboutPage_BackPressed;

            base.OnNavigatedFrom(e);
        }

        private void App_Resuming(Object sender, Object e)
        {
            // Taken off first: suspension may have removed it already, and this keeps it to one
            // subscription either way.
            Windows.Phone.UI.Input.HardwareButtons.BackPressed -= AboutPage_BackPressed;
            Windows.Phone.UI.Input.HardwareButtons.BackPressed += AboutPage_BackPressed;
        }

        private void AboutPage_Loaded(Object sender, RoutedEventArgs e)
        {
            // The Resuming subscription is tied to the page's Loaded/Unloaded lifetime, so the
            // back handler is reattached only while the page is in the visual tree.
            Application.Current.Resuming += App_Resuming;
        }

        private void AboutPage_Unloaded(Object sender, RoutedEventArgs e)
        {
            Application.Current.Resuming -= App_Resuming;
        }

        private void AboutPage_BackPressed(Object sender, Windows.Phone.UI.Input.BackPressedEventArgs e)
        {
            var rootFrame = Window.Current.Content as Frame;
            // When another page is displayed, the press is left unhandled for that page's own
            // handler.
            if (rootFrame == null || rootFrame.Content != this)
            {
                return;
            }

            // With no back entry, Handled stays false, so the system's default back action runs
            // instead.
            if (rootFrame.CanGoBack)
            {
                rootFrame.GoBack();
                e.Handled = true;
            }
        }

        public String VersionString
        {
            // The version is fetched from AppEnvironment on every read, not cached.
            get { return AppEnvironment.GetVersion(); }
        }

        private void AboutButton_Click(Object sender, RoutedEventArgs e)
        {
            WebUtility.NavigateToExternalUrl(@"http://www.answer-engine.example/about.html");
        }

        private void TermsOfUseButton_Click(Object sender, RoutedEventArgs e)
        {
            AppEnvironment.ShowTerms();
        }

        private void TipsButton_Click(Object sender, RoutedEventArgs e)
        {
            AppEnvironment.ShowTips(displayFromStart: true);
        }

        private void PrivacyButton_Click(Object sender, RoutedEventArgs e)
        {
            AppEnvironment.ShowPrivacyPolicy();
        }

        private void RateButton_Click(Object sender, RoutedEventArgs e)
        {
            AppEnvironment.RateApplication();
        }

        private void OtherAppsButton_Click(Object sender, RoutedEventArgs e)
        {
            AppEnvironment.ShowOtherApps();
        }
    }
}
