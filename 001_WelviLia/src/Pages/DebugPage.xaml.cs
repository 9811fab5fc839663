/*
 * Settings page for diagnostics. Two toggles turn logging and single-query logging on or off.
 * Their values are saved in LocalSettings and passed to SystemLog right away. Buttons clear the
 * log or open an email draft with the log file attached. Loaded copies the saved values into the
 * toggles before it sets _hasLoaded; the Toggled handlers do nothing until then. The hardware Back
 * button is hooked while the page is current and hooked again when the app resumes.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using CyvaLor.Core;
using Windows.ApplicationModel.Email;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.Phone.UI.Input;

namespace WelviLia.Pages
{
    public sealed partial class DebugPage : Page
    {
        /// <summary>
        /// Stays false until Loaded has put the saved values into the toggles. Any Toggled events
        /// raised during that step are ignored, so loading the settings never writes them back or
        /// changes SystemLog.
        /// </summary>
        private bool _hasLoaded;

        public DebugPage()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Added on every navigation to the page and removed in OnNavigatedFrom, so the back
            // handler only runs while this page is current.
            HardwareButtons.BackPressed += DebugPage_BackPressed;

            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            HardwareButtons.BackPressed -= DebugPage_BackPressed;
            base.OnNavigatedFrom(e);
        }

        private void DebugPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Added in Loaded and removed in Unloaded, so resume handling only lasts while the
            // page is in the visual tree.
            Application.Current.Resuming += new EventHandler<object>(App_Resuming);

            // If the key is missing, as on first run, the toggle keeps its XAML default. If the
            // stored value is not a Boolean, the cast throws.
            if (ApplicationData.Current.LocalSettings.Values.ContainsKey(SettingsConstants.LogDataKey) == true)
            {
                LogToggle.IsOn = (Boolean)ApplicationData.Current.LocalSettings.Values[SettingsConstants.LogDataKey];
            }
            if (ApplicationData.Current.LocalSettings.Values.ContainsKey(SettingsConstants.SingleLogModeKey) == true)
            {
                LogSingleQueryToggle.IsOn = (Boolean)ApplicationData.Current.LocalSettings.Values[SettingsConstants.SingleLogModeKey];
            }

            _hasLoaded = true;
        }

        private void DebugPage_Unloaded(object sender, RoutedEventArgs e)
        {
            // A new delegate still removes the earlier one, because delegate equality compares the
            // target and the method.
            Application.Current.Resuming -= new EventHandler<Object>(App_Resuming);
        }

        private void App_Resuming(Object sender, Object e)
        {
            // Taken off first: suspension may have removed it already, and this keeps it to one
            // subscription either way.
            HardwareButtons.BackPressed -= DebugPage_BackPressed;
            HardwareButtons.BackPressed += DebugPage_BackPressed;
        }

        private void DebugPage_BackPressed(object sender, BackPressedEventArgs e)
        {
            var rootFrame = Window.Current.Content as Frame;

            //sometimes there are more than one page on the frame's stack.
            if (rootFrame == null || rootFrame.Content != this)
            {
                return;
            }

            // If there is no earlier page, e.Handled stays false and the system handles Back in
            // its default way.
            if (rootFrame.CanGoBack)
            {
                rootFrame.GoBack();
                e.Handled = true;
            }
        }

        private void ClearLog_Click(object sender, RoutedEventArgs e)
        {
            SystemLog.Instance.DeleteLog();
        }

        private async void EmailLog_Click(object sender, RoutedEventArgs e)
        {
            StorageFile file;

            try
            {
                // Any exception from finding the folder or the file, such as the log file not
                // existing, becomes a null file. A null file leads to the error dialog instead of
                // an email.
                StorageFolder folder = Utilities.GetStorageFolder(false);

                file = await folder.GetFileAsync(SystemLog.Instance.FileName);
            }
            catch (Exception)
            {
                file = null;
            }

            if (file != null)
            {
                EmailMessage email = new EmailMessage();

                email.Subject = AppEnvironment.GetAppTitle() + " Diagnostics";

                // The 's' format gives the sortable pattern yyyy-MM-ddTHH:mm:ss in local time.
                // Only the first string of the array is used.
                email.Body = "This diagnostic file is from " + AppEnvironment.GetAppTitle() + " on " +
                    DateTime.Now.GetDateTimeFormats('s')[0] +
                    "\nPlease say a few words about the issue you're experiencing:\n\n\n" +
                    "Thank you for your contribution.";

                email.To.Add(new EmailRecipient(AppEnvironment.SupportEmailAddress));

                email.Attachments.Add(new EmailAttachment(file.Name, file));

                // This only opens the compose screen with the fields filled in. The user decides
                // whether to send.
                await EmailManager.ShowComposeNewEmailAsync(email);
            }
            else
            {
                ReportEmailLogError();
            }
        }

        private void LogToggle_Toggled(object sender, RoutedEventArgs e)
        {
            if (_hasLoaded == false)
            {
                return;
            }

            // The value is saved first and then applied to SystemLog, so the stored setting and
            // the active logger match.
            bool value = LogToggle.IsOn;
            ApplicationData.Current.LocalSettings.Values[SettingsConstants.LogDataKey] = value;
            SystemLog.Instance.Active = value;
        }

        private void LogSingleQueryToggle_Toggled(object sender, RoutedEventArgs e)
        {
            if (_hasLoaded == false)
            {
                return;
            }

            bool value = LogSingleQueryToggle.IsOn;
            ApplicationData.Current.LocalSettings.Values[SettingsConstants.SingleLogModeKey] = value;
            SystemLog.Instance.SingleMode = value;
        }

        private void ReportEmailLogError()
        {
            // The dialog is queued on the page's dispatcher. The returned task is not awaited, so
            // this method returns before the dialog is shown or closed.
            Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
            {
                var messageDialog = new MessageDialog("Error creating email.");
                await messageDialog.ShowAsync();
            }).AsTask();
        }
    }
}
