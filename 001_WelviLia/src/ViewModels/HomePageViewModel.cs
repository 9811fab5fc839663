using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Xml.Serialization;
using CyvaLor.Common;
using CyvaLor.Core;
using CyvaLor.History;
using CyvaLor.ViewModels.Examples;

namespace WelviLia.ViewModels
{
    /// <summary>
    /// View model of the home page: the examples, favorites and history pivots. Only the chosen
    /// pivot and the scroll offsets are saved with the page stack.
    /// </summary>
    public class HomePageViewModel : ObservableObject
    {
        public delegate void PageChangeHandler(object sender, ObservableObject page);
        public event PageChangeHandler PageChange;

        private int _selectedViewModel;
        private double? _historyScrollOffset;
        private double? _favoritesScrollOffset;
        private double? _examplesScrollOffset;
        private List<object> _topHistory;
        private RelayCommand _historyPageCommand;
        private RelayCommand _favoritesPageCommand;

        /// <summary>
        /// For deserialization only.
        /// </summary>
        public HomePageViewModel()
        {
        }

        public HomePageViewModel(HistoryPageViewModel history, FavoritesPageViewModel favorites)
        {
            HistoryPage = history;
            FavoritesPage = favorites;
            ExamplePage = new ExamplePageViewModel(true);
            HistoryPage.HistoryCollectionChanged += HistoryPage_HistoryCollectionChanged;
            FavoritesPage.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "Favorites")
                    RaisePropertyChanged(() => FavoritesPage);
            };
            HistoryPage_HistoryCollectionChanged(null, null);
        }

        [XmlIgnore]
        public HistoryPageViewModel HistoryPage { get; private set; }

        [XmlIgnore]
        public FavoritesPageViewModel FavoritesPage { get; private set; }

        [XmlIgnore]
        public ExamplePageViewModel ExamplePage { get; private set; }

        /// <summary>
        /// The newest history entries, each day's preceded by its date (a string), for the history
        /// pivot's HistoryItemTemplateSelector.
        /// </summary>
        [XmlIgnore]
        public List<object> TopHistory
        {
            get { return _topHistory; }
            private set { SetBackingFieldAndNotify(ref _topHistory, value); }
        }

        /// <summary>
        /// The "more" entries of the history and favorites pivots: the full page is shown.
        /// </summary>
        [XmlIgnore]
        public ICommand HistoryPageCommand
        {
            get { return _historyPageCommand ?? (_historyPageCommand = new RelayCommand(() => OnPageChange(HistoryPage))); }
        }

        [XmlIgnore]
        public ICommand FavoritesPageCommand
        {
            get { return _favoritesPageCommand ?? (_favoritesPageCommand = new RelayCommand(() => OnPageChange(FavoritesPage))); }
        }

        private void OnPageChange(ObservableObject page)
        {
            if (PageChange != null)
                PageChange(this, page);
        }

        /// <summary>
        /// The pivot shown: 0 examples, 1 favorites, 2 history.
        /// </summary>
        public int SelectedViewModel
        {
            get { return _selectedViewModel; }
            set { SetBackingFieldAndNotify(ref _selectedViewModel, value); }
        }

        public double? HistoryScrollOffset
        {
            get { return _historyScrollOffset; }
            set { SetBackingFieldAndNotify(ref _historyScrollOffset, value); }
        }

        public double? FavoritesScrollOffset
        {
            get { return _favoritesScrollOffset; }
            set { SetBackingFieldAndNotify(ref _favoritesScrollOffset, value); }
        }

        public double? ExamplesScrollOffset
        {
            get { return _examplesScrollOffset; }
            set { SetBackingFieldAndNotify(ref _examplesScrollOffset, value); }
        }

        /// <summary>
        /// Also raised with a null item when the history is cleared. The list is read from the
        /// history's month and day nodes, which are up to date when the event is raised.
        /// </summary>
        private void HistoryPage_HistoryCollectionChanged(object sender, HistoryItem item)
        {
            var list = new List<object>();
            foreach (var day in HistoryPage.MonthlyItems.SelectMany(m => m.DailyItems))
            {
                int room = TopHistoryCount - list.OfType<HistoryItem>().Count();
                if (room <= 0)
                    break;
                list.Add(day.DateString);
                list.AddRange(day.Items.Take(room));
            }
            TopHistory = list;
        }

        private const int TopHistoryCount = 14;
    }
}
