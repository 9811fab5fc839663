/*
 * Code-behind for a pivot control that forwards taps on favorite and history items, and pivot
 * selection changes, to the HomePageViewModel held in DataContext. Each tap handler reads the
 * HistoryItem bound to the tapped element and passes its Query to the matching page's input
 * command, doing nothing if the view model or that page is missing.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using WelviLia.ViewModels;
using CyvaLor.History;

namespace WelviLia.Views
{
    public sealed partial class HomePageView : UserControl
    {
        /// <summary>
        /// Stays false until the control has loaded, so selection changes raised before then are
        /// not written to the view model.
        /// </summary>
        internal bool hasLoaded;

        public HomePageView()
        {
            this.InitializeComponent();
        }

        private void ControlRoot_Loaded(object sender, RoutedEventArgs e)
        {
            hasLoaded = true;
        }

        private void FavoriteItem_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // The tapped element's data context is the bound item; anything that is not a
            // HistoryItem is ignored.
            var item = (e.OriginalSource as FrameworkElement).DataContext as HistoryItem;
            if (item != null)
            {
                ExecuteFavoriteTappedInputCommand(item.Query);
            }
        }

        private void ExecuteFavoriteTappedInputCommand(string query)
        {
            var viewModel = this.DataContext as HomePageViewModel;
            if (viewModel != null && viewModel.FavoritesPage != null)
            {
                viewModel.FavoritesPage.FavoriteInputCommand.Execute(query);
            }
        }

        private void HistoryItem_Tapped(object sender, TappedRoutedEventArgs e)
        {
            var item = (e.OriginalSource as FrameworkElement).DataContext as HistoryItem;
            if (item != null)
            {
                ExecuteHistoryTappedInputCommand(item.Query);
            }
        }

        private void ExecuteHistoryTappedInputCommand(string query)
        {
            var viewModel = this.DataContext as HomePageViewModel;
            if (viewModel != null && viewModel.HistoryPage != null)
            {
                viewModel.HistoryPage.HistoryInputCommand.Execute(query);
            }
        }

        private void Pivot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var viewModel = this.DataContext as HomePageViewModel;
            if (viewModel != null && hasLoaded)
            {
                // Passes the pivot's zero-based index, so selecting the first pivot item stores 0.
                viewModel.SelectedViewModel = PivotRoot.SelectedIndex;
            }
        }
    }
}
