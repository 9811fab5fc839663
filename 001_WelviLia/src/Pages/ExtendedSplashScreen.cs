using CyvaLor.Examples;
using WelviLia.ViewModels;
using Windows.ApplicationModel.Activation;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace WelviLia.Pages
{
    /// <summary>
    /// Shown in place of the system splash screen while the app starts: it readies the main view
    /// model and the examples, then replaces itself with the root frame on MainPage.
    /// </summary>
    public sealed class ExtendedSplashScreen : Page
    {
        /// <param name="loadState">True when the app was terminated, so its saved state is read back.</param>
        /// <param name="arguments">The space-separated welvilia: links to run once MainPage shows.</param>
        public ExtendedSplashScreen(SplashScreen splashScreen, bool loadState, string arguments)
        {
            Window.Current.Activate();
            // Started once the splash is shown, since the caller puts it in the window after this
            // constructor returns.
            this.Loaded += (sender, e) => Start(loadState, arguments);
        }

        private async void Start(bool loadState, string arguments)
        {
            App app = (App)Application.Current;
            MainPageViewModel viewModel = app.MainPageViewModel;

            AppEnvironment.LoadDataFromPreferences();
            viewModel.SaveFileName = AppEnvironment.GetMainPageSaveFileName();
            viewModel.QueryBuilderSaveFileName = AppEnvironment.GetQueryBuilderSaveFileName();
            viewModel.QueryResultSaveFileName = AppEnvironment.GetQueryResultSaveFileName();
            viewModel.Initialize();

            bool restored = loadState && await viewModel.LoadState(viewModel.SaveFileName, viewModel.QueryBuilderSaveFileName) && viewModel.CurrentPage != null;

            await ExamplesLoader.Instance.Load(AppEnvironment.GetExamplesSaveFileName());

            Frame rootFrame = new Frame();
            Window.Current.Content = rootFrame;
            app.AddApplicationTransitions();
            object navigationState;
            // With no links to run, the frame's pages come back as they were at suspension;
            // otherwise MainPage is told (appresume:) to keep the restored page instead of going home.
            if (restored && arguments.Trim() == "" && ApplicationData.Current.LocalSettings.Values.TryGetValue("navigationState", out navigationState))
                rootFrame.SetNavigationState((string)navigationState);
            else
                rootFrame.Navigate(typeof(MainPage), restored ? arguments + " appresume:" : arguments);
        }
    }
}
