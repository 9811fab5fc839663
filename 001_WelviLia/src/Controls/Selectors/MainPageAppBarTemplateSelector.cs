/*
 * Chooses the main page's app bar content template from the type of the current page view model.
 * Each of six view model types maps to its own template property.
 */
using WelviLia.ViewModels;
using CyvaLor.ViewModels;
using CyvaLor.ViewModels.Examples;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace WelviLia.Controls.Selectors
{
    internal class MainPageAppBarTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ExamplesContentTemplate { get; set; }
        public DataTemplate FavoritesContentTemplate { get; set; }
        public DataTemplate FeedbackContentTemplate { get; set; }
        public DataTemplate HistoryContentTemplate { get; set; }
        public DataTemplate HomeContentTemplate { get; set; }
        public DataTemplate ResultsContentTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // A null item skips the type checks and falls back to the base selector.
            if (item == null) return base.SelectTemplateCore(item, container);

            // Checks run in order and the first matching type wins, so a view model that matches
            // several of these types gets the earlier template.
            if (item is ExamplePageViewModel) return ExamplesContentTemplate;
            if (item is FavoritesPageViewModel) return FavoritesContentTemplate;
            if (item is FeedbackPageViewModel) return FeedbackContentTemplate;
            if (item is HistoryPageViewModel) return HistoryContentTemplate;
            if (item is HomePageViewModel) return HomeContentTemplate;
            if (item is QueryResultViewModel) return ResultsContentTemplate;

            return base.SelectTemplateCore(item, container);
        }
    }
}
