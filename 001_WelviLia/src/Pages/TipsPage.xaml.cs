/*
 * Code-behind for a tips page whose content comes from its XAML. Its only logic is hardware Back
 * handling. The handler is added when the page is navigated to and removed when it is navigated
 * away from. A Resuming subscription, active between Loaded and Unloaded, removes and re-adds the
 * handler so it is attached exactly once. On Back, the root frame goes back only if this page is
 * showing and there is a page behind it.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Phone.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace WelviLia.Pages
{
    public sealed partial class TipsPage : Page
    {
        public TipsPage()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            HardwareButtons.BackPressed += TipsPage_BackPressed;

            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            HardwareButtons.BackPressed -= TipsPage_BackPressed;
            base.OnNavigatedFrom(e);
        }

        private void TipsPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribed while the page is loaded, so the back handler can be re-attached after
            // the app resumes from suspension.
            Application.Current.Resuming += new EventHandler<object>(App_Resuming);
        }

        private void TipsPage_Unloaded(object sender, RoutedEventArgs e)
        {
            Application.Current.Resuming -= new EventHandler<Object>(App_Resuming);
        }

        private void App_Resuming(Object sender, Object e)
        {
            // Taken off first: suspension may have removed it already, and this keeps it to one
            // subscription either way.
            HardwareButtons.BackPressed -= TipsPage_BackPressed;
            HardwareButtons.BackPressed += TipsPage_BackPressed;
        }

        private void TipsPage_BackPressed(object sender, BackPressedEventArgs e)
        {
            var rootFrame = Window.Current.Content as Frame;

            //sometimes there are more than one page on the frame's stack.
            if (rootFrame == null || rootFrame.Content != this)
            {
                return;
            }

            // When there is nothing to go back to, the event is left unhandled and the system
            // takes its default Back action.
            if (rootFrame.CanGoBack)
            {
                rootFrame.GoBack();
                e.Handled = true;
            }
        }
    }
}
