/*
 * Chooses the main page's content template from the type of the current view model and covers five
 * page view model types. Unlike the app bar selector it has no feedback case, so a
 * FeedbackPageViewModel falls through to the base selector.
 */
using WelviLia.ViewModels;
using CyvaLor.ViewModels;
using CyvaLor.ViewModels.Examples;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace WelviLia.Controls.Selectors
{
    public class MainPageViewModelTemplateSelector : DataTemplateSelector
    {
        public DataTemplate HomeContentTemplate { get; set; }
        public DataTemplate ResultsContentTemplate { get; set; }
        public DataTemplate FavoritesContentTemplate { get; set; }
        public DataTemplate ExamplesContentTemplate { get; set; }
        public DataTemplate HistoryContentTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            if (item == null) return base.SelectTemplateCore(item, container);

            // The first matching type wins, in this order: results, home, favorites, history,
            // examples.
            if (item is QueryResultViewModel) return ResultsContentTemplate;
            if (item is HomePageViewModel) return HomeContentTemplate;
            if (item is FavoritesPageViewModel) return FavoritesContentTemplate;
            if (item is HistoryPageViewModel) return HistoryContentTemplate;
            if (item is ExamplePageViewModel) return ExamplesContentTemplate;

            return base.SelectTemplateCore(item, container);
        }
    }
}
