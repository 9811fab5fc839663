using System;
using System.Linq;
using CyvaLor.WebCore;
using WelviLia.Pages;
using WelviLia.ViewModels;
using CyvaLor.Examples;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.UI;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using CyvaLor.Core;
using Windows.Storage;

namespace WelviLia
{
    /// <summary>
    /// Provides application-specific behavior to supplement the default Application class.
    /// </summary>
    sealed partial class App : Application
    {
        public MainPageViewModel MainPageViewModel { get; set; }

        /// <summary>
        /// Initializes the singleton application object.  This is the first line of authored code
        /// executed, and as such is the logical equivalent of main() or WinMain().
        /// </summary>
        public App()
        {
            // Set before anything else runs so shared code sees the phone platform from the start.
            Globals.IsWindowsPhoneApp = true;
            this.InitializeComponent();
            this.Suspending += this.OnSuspending;
            this.Resuming += this.OnResuming;

            // The query builder is a singleton, so credentials must be in place before any
            // activation path can issue a query.
            QueryBuilder.Instance.ApplicationID = AppEnvironment.GetApplicationId();
            QueryBuilder.Instance.ApplicationSecret = AppEnvironment.GetApplicationSecret();
        }

        /// <summary>
        /// Hooks the root frame's navigation so that page transitions are added to it
        /// </summary>
        public void AddApplicationTransitions()
        {
            var rootFrame = Window.Current.Content as Frame;
            if (rootFrame != null)
            {
                rootFrame.Navigated += this.rootFrame_Navigated;
            }
        }

        /// <summary>
        /// Overwritten so that the app can navigate to pages, besides the first one
        /// It allows the protocol query to be executed, while also showing the splash screen that runs the initialization
        /// of the MainPageViewModel
        /// </summary>
        /// <param name="args"></param>
        protected override void OnActivated(IActivatedEventArgs args)
        {
            Uri protocolUri = null;
            // This cast is null for non-protocol kinds; it is only dereferenced inside the
            // Protocol branch.
            var protocolActivatedEventArgs = args as ProtocolActivatedEventArgs;
            if (args.Kind == ActivationKind.Protocol)
            {
                protocolUri = protocolActivatedEventArgs.Uri;
            }
            else if (args.Kind == ActivationKind.VoiceCommand)
            {
                var voiceArgs = (Windows.ApplicationModel.Activation.VoiceCommandActivatedEventArgs)args;
                // The first rule in the path picks the command; an unknown rule leaves protocolUri
                // null and only the splash or activation logic below runs.
                string ruleName = voiceArgs.Result.RulePath.First();
                switch (ruleName)
                {
                    case "WACompute":
                        if (voiceArgs.Result.SemanticInterpretation.Properties.ContainsKey("naturallanguage"))
                            // Try handle the query
                            protocolUri = WebUtility.BuildAppLink(WebUtility.AppLinkStyle.Input, voiceArgs.Result.SemanticInterpretation.Properties["naturallanguage"][0]);
                        else
                            // Tell the app to process a random query
                            protocolUri = WebUtility.BuildAppLink(WebUtility.AppLinkStyle.Random, "random");
                        break;
                }
            }

            // Until the view model is initialized, the query cannot run directly; the splash
            // screen receives the link as a string (empty when there is none) and handles it after
            // initialization.
            if (MainPageViewModel == null || !MainPageViewModel.Initialized)
            {
                if (MainPageViewModel == null)
                    MainPageViewModel = new MainPageViewModel();

                //This is setting a splash screen that will initialize the view model on MainPage. So, since it is the first time the app runs, show a UI
                Window.Current.Content = new ExtendedSplashScreen(args.SplashScreen, false, protocolUri != null?protocolUri.AbsoluteUri:"");
                return;
            }

            // Already initialized: the link is dispatched straight to the existing view model
            // commands.
            if (protocolUri != null)
                AppEnvironment.HandleProtocolItem(protocolUri, MainPageViewModel.QueryCommand, MainPageViewModel.ExamplesSectionCommand, MainPageViewModel.RandomQueryCommand);
        }

        /// <summary>
        /// Three cases: resume from suspension with live state, cold start through the splash
        /// screen, or a tile tap while the app is already running.
        /// </summary>
        protected override void OnLaunched(LaunchActivatedEventArgs e)
        {
            //Resuming from background (memory), if it is not initialized, start from page.
            if (e.PreviousExecutionState == ApplicationExecutionState.Suspended && MainPageViewModel != null && MainPageViewModel.Initialized)
            {
                MainPageViewModel.Resume();
            }
            else
            {
                // A suspended launch whose view model is missing or not initialized falls through
                // here and is treated as a cold start.
                if (MainPageViewModel == null)
                    MainPageViewModel = new MainPageViewModel();
                //The app is not already running.
                if (e.PreviousExecutionState != ApplicationExecutionState.Running)
                {
                    //Setting the Status Bar color that will remain all the time at Windows phone
                    ApplicationView.GetForCurrentView().SetDesiredBoundsMode(ApplicationViewBoundsMode.UseCoreWindow);
                    // With core-window bounds, content draws behind the status bar, so a zero
                    // opacity lets the page colour show through.
                    StatusBar.GetForCurrentView().BackgroundOpacity = 0;

                    // Passing whether the app was terminated lets the splash screen decide to
                    // restore saved state.
                    Window.Current.Content = new ExtendedSplashScreen(e.SplashScreen, e.PreviousExecutionState == ApplicationExecutionState.Terminated, e.Arguments);
                    return;
                }
                else if (e.Kind == Windows.ApplicationModel.Activation.ActivationKind.Launch)
                {
                    //User is pressing a tile on the shell, let's run the query.
                    if (e.Arguments != "")
                    {
                        // The root content is a Frame once the splash screen has navigated on;
                        // while the splash screen shows, there is no frame to unwind.
                        Frame rootFrame = Window.Current.Content as Frame;
                        //Clearing the back page stack so the user can go back to the main page.
                        MainPageViewModel.PageStack.Clear();
                        // Unwinding the frame together with the page stack keeps both in step, so
                        // back returns to the main page.
                        while (rootFrame != null && rootFrame.CanGoBack)
                        {
                            rootFrame.GoBack();
                        }

                        // Tile arguments may hold several space-separated links; only tokens with
                        // the app scheme are run, in order, and others are ignored.
                        var protocols = e.Arguments.Split(' ');
                        foreach (var item in protocols)
                        {
                            if (item.StartsWith("welvilia:"))
                            {
                                AppEnvironment.HandleProtocolItem(new Uri(item), MainPageViewModel.QueryCommand, MainPageViewModel.ExamplesSectionCommand, MainPageViewModel.RandomQueryCommand);
                            }
                        }
                    }
                }
            }
            // Ensure the current window is active
            Window.Current.Activate();
        }

        /// <summary>
        /// Invoked when application execution is being suspended.  Application state is saved
        /// without knowing whether the application will be terminated or resumed with the contents
        /// of memory still intact.
        /// </summary>
        /// <param name="sender">The source of the suspend request.</param>
        /// <param name="e">Details about the suspend request.</param>
        private async void OnSuspending(object sender, SuspendingEventArgs e)
        {
            // The deferral keeps the process alive across the awaits below; Complete must be
            // reached or suspension waits until the system gives up.
            var deferral = e.SuspendingOperation.GetDeferral();
            var frame = Window.Current.Content as Frame;
            if (frame != null)
            {
                //Saving Navigation info to the back page stack
                var navigationState = frame.GetNavigationState();
                // Frame.GetNavigationState only serializes parameters of basic types, so this
                // stays valid only while pages navigate with such parameters.
                ApplicationData.Current.LocalSettings.Values["navigationState"] = navigationState;

                // An uninitialized view model has no state worth saving and is skipped.
                if (this.MainPageViewModel != null && this.MainPageViewModel.Initialized)
                {
                    //Saving the current view model to cache
                    await this.MainPageViewModel.SaveState();

                    //Saving the result view model
                    await this.MainPageViewModel.SaveQueryResult();
                }

                //Saving the examples list when the app is closed
                if (ExamplesLoader.Instance != null)
                    await ExamplesLoader.Instance.Save(AppEnvironment.GetExamplesSaveFileName());
            }
            deferral.Complete();
        }

        /// <summary>
        /// Invoked when the application is resumed from the background.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnResuming(object sender, Object e)
        {
            // Resuming before initialization leaves the splash screen to finish setup.
            if (this.MainPageViewModel != null && this.MainPageViewModel.Initialized)
            {
                this.MainPageViewModel.Resume();
            }
        }

        /// <summary>
        /// Invoked after the root frame navigates; sets the default page transitions
        /// </summary>
        /// <param name="sender">The Frame which navigated</param>
        /// <param name="e">Details about the navigation</param>
        private void rootFrame_Navigated(object sender, NavigationEventArgs e)
        {
            Frame frame = sender as Frame;
            // Transitions are set only once; later navigations keep the existing collection.
            if (frame != null && frame.ContentTransitions == null)
            {
                frame.ContentTransitions = new TransitionCollection
                {
                    new NavigationThemeTransition()
                };
            }
        }
    }
}
