/*
 * Runs a feedback form page whose view model is seeded from QueryBuilder's current input and
 * assumption string and bound as the DataContext. On app suspension the form is saved to a local
 * settings container, and a later non-New navigation to the page reads it back once and deletes
 * it. The hardware back button is hooked while the page is navigated to, and re-hooked on resume.
 * The page follows the view model's submission state to show progress, thank the user and go back,
 * or report a failed connection.
 */
using System;
using Windows.ApplicationModel;
using Windows.Foundation;
using Windows.Phone.UI.Input;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using WelviLia.ViewModels;
using CyvaLor.WebCore;

namespace WelviLia.Pages
{
    public sealed partial class FeedbackPage : Page
    {
        /// <summary>
        /// Shared key for saving and restoring the form; the container is deleted after a restore
        /// so old values are read only once.
        /// </summary>
        private const string SettingsContainerName = "FeedbackPageSettings";

        public FeedbackPageViewModel ViewModel { get; set; }

        public FeedbackPage()
        {
            this.InitializeComponent();
            // The query input and assumptions are captured once, when the page is constructed.
            this.ViewModel = new FeedbackPageViewModel(QueryBuilder.Instance.Input, QueryBuilder.Instance.GetAssumptionString());
            DataContext = this.ViewModel;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            try
            {
                HardwareButtons.BackPressed += FeedbackPage_BackPressed;
                var localSettings = ApplicationData.Current.LocalSettings;
                // Existing opens only a container already written by App_Suspending rather than
                // creating an empty one.
                var container = localSettings.CreateContainer(SettingsContainerName, ApplicationDataCreateDisposition.Existing);
                // A New navigation starts a fresh form, so any saved values are ignored there;
                // other modes, such as returning after suspension, restore them.
                if (e.NavigationMode != NavigationMode.New && container != null)
                {
                    this.ViewModel.Input = container.Values["input"] as string;
                    this.ViewModel.Assumptions = container.Values["assumptions"] as string;
                    this.ViewModel.Comments = container.Values["comments"] as string;
                    this.ViewModel.Email = container.Values["email"] as string;
                    this.ViewModel.Name = container.Values["name"] as string;
                    this.ViewModel.Occupation = container.Values["occupation"] as string;
                    this.ViewModel.Organization = container.Values["organization"] as string;
                    this.ViewModel.Country = container.Values["country"] as string;
                    // Deleted straight after use so a later navigation does not restore the same
                    // values again.
                    localSettings.DeleteContainer(SettingsContainerName);
                }
            }
            catch (Exception)
            {
                // Any failure while restoring drops the saved container, so the page keeps its
                // freshly built view model and the same bad data is not read next time.
                ApplicationData.Current.LocalSettings.DeleteContainer(SettingsContainerName);
            }
            
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Pairs with the subscription in OnNavigatedTo so a page that is no longer shown does
            // not handle back presses.
            HardwareButtons.BackPressed -= FeedbackPage_BackPressed;
            base.OnNavigatedFrom(e);
        }

        void App_Suspending(object sender, SuspendingEventArgs e)
        {
            var localSettings = ApplicationData.Current.LocalSettings;
            // Always creates the container if it is missing, or opens it if it exists.
            var container = localSettings.CreateContainer(SettingsContainerName, ApplicationDataCreateDisposition.Always);
            container.Values["input"] = this.ViewModel.Input;
            container.Values["assumptions"] = this.ViewModel.Assumptions;
            // The user-entered fields are read straight from the text boxes, saving exactly what
            // is on screen at suspension.
            container.Values["comments"] = CommentsField.Text;
            container.Values["email"] = EmailField.Text;
            container.Values["name"] = NameField.Text;
            container.Values["occupation"] = OccupationField.Text;
            container.Values["organization"] = OrganizationField.Text;
            container.Values["country"] = CountryField.Text;
        }

        void App_Resuming(object sender, object e)
        {
            // Taken off first: suspension may have removed it already, and this keeps it to one
            // subscription either way.
            Windows.Phone.UI.Input.HardwareButtons.BackPressed -= FeedbackPage_BackPressed;
            Windows.Phone.UI.Input.HardwareButtons.BackPressed += FeedbackPage_BackPressed;
        }

        private void FeedbackPage_Loaded(object sender, RoutedEventArgs e)
        {
            // These handlers live only between Loaded and Unloaded, so only a page in the visual
            // tree saves state or reacts to submission.
            Application.Current.Suspending += App_Suspending;
            Application.Current.Resuming += App_Resuming;
            this.ViewModel.FeedbackSubmissionStateChanged += ViewModel_FeedbackSubmissionStateChanged;
        }

        private void FeedbackPage_Unloaded(object sender, RoutedEventArgs e)
        {
            Application.Current.Suspending -= App_Suspending;
            Application.Current.Resuming -= App_Resuming;
            this.ViewModel.FeedbackSubmissionStateChanged -= ViewModel_FeedbackSubmissionStateChanged;
        }

        void FeedbackPage_BackPressed(object sender, BackPressedEventArgs e)
        {
            var rootFrame = Window.Current.Content as Frame;
            // Ignores the press unless this page is the frame's current content.
            if (rootFrame == null || rootFrame.Content != this)
                return;

            // When the frame cannot go back, Handled stays false and the system's default back
            // behavior applies.
            if (rootFrame.CanGoBack)
            {
                rootFrame.GoBack();
                e.Handled = true;
            }
        }

        void ViewModel_FeedbackSubmissionStateChanged(object sender, FeedbackPageViewModel.FeedbackSubmissionState state)
        {
            // Every state other than Pending hides the progress bar and the status bar indicator.
            if (state == FeedbackPageViewModel.FeedbackSubmissionState.Pending)
            {
                this.sendProgress.Visibility = Visibility.Visible;
                Windows.UI.ViewManagement.StatusBar.GetForCurrentView().ProgressIndicator.Text = "submitting feedback...";
                Windows.UI.ViewManagement.StatusBar.GetForCurrentView().ProgressIndicator.ShowAsync();
            }
            else
            {
                this.sendProgress.Visibility = Visibility.Collapsed;
                Windows.UI.ViewManagement.StatusBar.GetForCurrentView().ProgressIndicator.HideAsync();
            }

            if (state == FeedbackPageViewModel.FeedbackSubmissionState.Sent)
            {
                // The dialog and the navigation run on the UI dispatcher; the returned task is not
                // awaited, so this handler returns at once and the page goes back only after the
                // dialog closes.
                var sentTask = Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, async delegate
                {
                    await new MessageDialog("Thanks for sending us a message!").ShowAsync();

                    var frame = Window.Current.Content as Frame;
                    if (frame != null && frame.CanGoBack)
                        frame.GoBack();
                });
            }
            else if (state == FeedbackPageViewModel.FeedbackSubmissionState.Failed)
            {
                var failedTask = Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, async delegate
                {
                    // On failure the page stays open with the form intact, so the user can try
                    // again.
                    await new MessageDialog("Unable to reach a Belretro|Alpha compute server", "No internet connection").ShowAsync();
                });
            }
        }
    }
}
