using CyvaLor.Examples;
using WelviLia.ViewModels;
using Windows.ApplicationModel.Activation;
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
            Start(loadState, arguments);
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

            // With the saved page restored, MainPage is told to keep it instead of going home.
            if (loadState && await viewModel.LoadState(viewModel.SaveFileName, viewModel.QueryBuilderSaveFileName) && viewModel.CurrentPage != null)
                arguments += " appresume:";

            await ExamplesLoader.Instance.Load(AppEnvironment.GetExamplesSaveFileName());

            Frame rootFrame = new Frame();
            Window.Current.Content = rootFrame;
            app.AddApplicationTransitions();
            rootFrame.Navigate(typeof(MainPage), arguments);
        }
    }
}
