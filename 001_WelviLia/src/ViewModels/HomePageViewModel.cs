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
        private RelayCommand _moreHistoryCommand;
        private RelayCommand _moreFavoritesCommand;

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
        }

        [XmlIgnore]
        public HistoryPageViewModel HistoryPage { get; private set; }

        [XmlIgnore]
        public FavoritesPageViewModel FavoritesPage { get; private set; }

        [XmlIgnore]
        public ExamplePageViewModel ExamplePage { get; private set; }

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

        [XmlIgnore]
        public ICommand MoreHistoryCommand
        {
            get { return _moreHistoryCommand ?? (_moreHistoryCommand = new RelayCommand(() => RaisePageChange(HistoryPage))); }
        }

        [XmlIgnore]
        public ICommand MoreFavoritesCommand
        {
            get { return _moreFavoritesCommand ?? (_moreFavoritesCommand = new RelayCommand(() => RaisePageChange(FavoritesPage))); }
        }

        private void RaisePageChange(ObservableObject page)
        {
            if (PageChange != null)
                PageChange(this, page);
        }

        /// <summary>
        /// Also raised with a null item when the history is cleared; the history pivot is told to
        /// read the list again.
        /// </summary>
        private void HistoryPage_HistoryCollectionChanged(object sender, HistoryItem item)
        {
            RaisePropertyChanged(() => HistoryPage);
        }
    }
}
