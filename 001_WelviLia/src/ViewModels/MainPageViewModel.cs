/*
 * Holds the app's top-level navigation and persistence state: a single home, favorites, history
 * and query-result view model, created in Initialize, plus a page stack whose top entry is the
 * page in CurrentPage. Queries arrive from bound commands and page events, and PerformQuery routes
 * them by swapping in a freshly bound QueryResult and navigating to it. ChangePage and GoBack keep
 * the stack, per-page event subscriptions and share registration in step with each other. State is
 * saved in two parts: SaveState XML-serializes this object, whose public non-ignored members are
 * PageStack and ShouldLoadQueryResult, while SaveQueryResult writes the query result and the
 * QueryBuilder singleton to their own files. LoadState reads both back and copies saved values
 * onto the live pages, so Initialize must have run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation;
using Windows.Networking.Connectivity;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml.Navigation;
using Windows.Storage;
using System.IO;
using System.Xml.Serialization;
using WelviLia;
using CyvaLor;
using CyvaLor.Core;
using static CyvaLor.Core.Events.StringParameterEvent;
using CyvaLor.Common;
using CyvaLor.WebCore;
using CyvaLor.History;
using CyvaLor.Examples;
using CyvaLor.ViewModels;
using CyvaLor.ViewModels.Examples;
using CyvaLor.Platform;

namespace WelviLia.ViewModels
{
    /// <summary>
    /// Main view model for MainPage.xaml.
    /// 
    /// This is the main view model for the app. It stores all of the
    /// view model objects (HomePageViewModel, HistoryPageViewModel,
    /// FavoritesPageViewModel, and QueryResultViewModel). It also controls
    /// the page navigation and bindings for MainPage.xaml.
    /// 
    /// This class serializes itself to disk in the SaveState method.
    /// This allows the app to maintain its activation (and navigation)
    /// state after app activation/termination events.
    /// </summary>
    public class MainPageViewModel : ObservableObject
    {
        #region Protected / Private Fields
        private bool _initialized;
        private string _inputText;
        private ObservableObject _currentPage;
        private QueryResultViewModel _queryResult;
        private HomePageViewModel _homePage;
        private FavoritesPageViewModel _favoritesPage;
        private HistoryPageViewModel _historyPage;
        private bool _isConnected;
        /// <summary>
        /// Holds live page view models, except example pages, which are stored as
        /// ExamplesPageWrapper entries; the last entry is normally the page in CurrentPage.
        /// </summary>
        private ObservableCollection<ObservableObject> _pageStack;
        private RelayCommand _homePageCommand;
        private RelayCommand _favoritesPageCommand;
        private RelayCommand _historyPageCommand;
        private RelayCommand _backCommand;
        private RelayCommand<string> _queryCommand;
        private RelayCommand<string> _examplesSectionCommand;
        private RelayCommand _randomQueryCommand;
        private RelayCommand _giveFeedbackCommand;
        private RelayCommand _shareCommand;
        private RelayCommand _rateApplicationCommand;
        private RelayCommand _showAboutCommand;
        private RelayCommand _showSettingsCommand;
        private RelayCommand _showTipsCommand;
        #endregion Protected / Private Fields

        #region Commands
        public ICommand HomePageCommand
        {
            get
            {
                // Each command property below follows this pattern: the RelayCommand is built on
                // the first get and cached in its field, so every later get returns the same
                // instance.
                _homePageCommand = _homePageCommand ?? new RelayCommand(
                    () =>
                    {
                        ChangePage(HomePage);
                    });
                return _homePageCommand;
            }
        }
        public ICommand FavoritesPageCommand
        {
            get
            {
                _favoritesPageCommand = _favoritesPageCommand ?? new RelayCommand(
                    () =>
                    {
                        ChangePage(FavoritesPage);
                    });
                return _favoritesPageCommand;
            }
        }
        public ICommand HistoryPageCommand
        {
            get
            {
                _historyPageCommand = _historyPageCommand ?? new RelayCommand(
                    () =>
                    {
                        ChangePage(HistoryPage);
                    });
                return _historyPageCommand;
            }
        }
        public ICommand BackCommand
        {
            get
            {
                // The bool from GoBack is discarded; with fewer than two pages on the stack, the
                // command does nothing.
                _backCommand = _backCommand ?? new RelayCommand(
                    () =>
                    {
                        GoBack();
                    });
                return _backCommand;
            }
        }
        public ICommand QueryCommand
        {
            get
            {
                // The bound parameter is passed through unchanged; DoQueryCommand decides whether
                // anything happens at all.
                _queryCommand = _queryCommand ?? new RelayCommand<string>(
                    (param) =>
                    {
                        DoQueryCommand(param);
                    });
                return _queryCommand;
            }
        }
        public ICommand ExamplesSectionCommand
        {
            get
            {
                _examplesSectionCommand = _examplesSectionCommand ?? new RelayCommand<string>(
                    (param) =>
                    {
                        DoExamplesCommand(param);
                    });
                return _examplesSectionCommand;
            }
        }
        public ICommand RandomQueryCommand
        {
            get
            {
                // The second delegate is the can-execute check, so through this command
                // RandomQuery only runs once the examples loader reports that its inputs are
                // loaded.
                _randomQueryCommand = _randomQueryCommand ?? new RelayCommand(
                    () =>
                    {
                        RandomQuery();
                    },
                    () =>
                    {
                        return ExamplesLoader.Instance.IsLoaded;
                    });
                return _randomQueryCommand;
            }
        }
        public ICommand GiveFeedbackCommand
        {
            get
            {
                _giveFeedbackCommand = _giveFeedbackCommand ?? new RelayCommand(
                    () =>
                    {
                        AppEnvironment.ShowFeedback();
                    });
                return _giveFeedbackCommand;
            }
        }
        public ICommand ShareCommand
        {
            get
            {
                _shareCommand = _shareCommand ?? new RelayCommand(
                    () =>
                    {
                        AppEnvironment.InitiateShare();
                    });
                return _shareCommand;
            }
        }
        public ICommand RateApplicationCommand
        {
            get
            {
                _rateApplicationCommand = _rateApplicationCommand ?? new RelayCommand(
                    () =>
                    {
                        AppEnvironment.RateApplication();
                    });
                return _rateApplicationCommand;
            }
        }
        public ICommand ShowAboutCommand
        {
            get
            {
                _showAboutCommand = _showAboutCommand ?? new RelayCommand(
                    () =>
                    {
                        AppEnvironment.ShowAbout();
                    });
                return _showAboutCommand;
            }
        }
        public ICommand ShowSettingsCommand
        {
            get
            {
                _showSettingsCommand = _showSettingsCommand ?? new RelayCommand(
                    () =>
                    {
                        AppEnvironment.ShowPreferences();
                    });
                return _showSettingsCommand;
            }
        }
        public ICommand ShowTipsCommand
        {
            get
            {
                _showTipsCommand = _showTipsCommand ?? new RelayCommand(
                    () =>
                    {
                        AppEnvironment.ShowTips(true);
                    });
                return _showTipsCommand;
            }
        }
        #endregion Commands

        #region Properties
        [XmlIgnore]
        public bool Initialized
        {
            // Set only at the end of Initialize and never reset here; unlike the properties below,
            // it raises no change notification.
            get { return _initialized; }
            set { _initialized = value; }
        }

        [XmlIgnore]
        public string InputText
        {
            get { return _inputText; }
            set { SetBackingFieldAndNotify(ref _inputText, value); }
        }

        [XmlIgnore]
        public ObservableObject CurrentPage
        {
            // This may be an ExamplePageViewModel, which never appears in PageStack itself; the
            // stack holds a wrapper for it instead.
            get { return _currentPage; }
            set { SetBackingFieldAndNotify(ref _currentPage, value); }
        }

        [XmlIgnore]
        public QueryResultViewModel QueryResult
        {
            get { return _queryResult; }
            set { SetBackingFieldAndNotify(ref _queryResult, value); }
        }
        [XmlIgnore]
        public HomePageViewModel HomePage
        {
            get { return _homePage; }
            set { SetBackingFieldAndNotify(ref _homePage, value); }
        }

        [XmlIgnore]
        public FavoritesPageViewModel FavoritesPage
        {
            get { return _favoritesPage; }
            set { SetBackingFieldAndNotify(ref _favoritesPage, value); }
        }

        [XmlIgnore]
        public HistoryPageViewModel HistoryPage
        {
            get { return _historyPage; }
            set { SetBackingFieldAndNotify(ref _historyPage, value); }
        }

        [XmlIgnore]
        public bool IsConnected
        {
            get { return _isConnected; }
            set { SetBackingFieldAndNotify(ref _isConnected, value); }
        }

        /// <summary>
        /// The collection is typed as ObservableObject, so XmlSerializer needs one XmlArrayItem for
        /// each concrete type it may contain. ExamplePageViewModel has no entry here, and
        /// ChangePage stores such pages as ExamplesPageWrapper instead.
        /// </summary>
        [XmlArray("navstack")]
        [XmlArrayItem("result", typeof(QueryResultViewModel))]
        [XmlArrayItem("home", typeof(HomePageViewModel))]
        [XmlArrayItem("favorites", typeof(FavoritesPageViewModel))]
        [XmlArrayItem("history", typeof(HistoryPageViewModel))]
        [XmlArrayItem("example", typeof(ExamplesPageWrapper))]
        public ObservableCollection<ObservableObject> PageStack
        {
            get { return _pageStack; }
            set { SetBackingFieldAndNotify(ref _pageStack, value); }
        }

        /// <summary>
        /// Keeps only the category and breadcrumb trail of an example page, which is enough for
        /// TranslateLastPageItem to rebuild a fresh page by loading that category again.
        /// </summary>
        public class ExamplesPageWrapper : ObservableObject
        {
            public string Category { get; set; }
            public List<string> BreadcrumbTrail { get; set; }
            /// <summary>
            /// XmlSerializer needs this parameterless constructor when it reads "example" items
            /// back.
            /// </summary>
            public ExamplesPageWrapper() { }
            public ExamplesPageWrapper(string category, List<string> breadcrumbTrail = null)
            {
                Category = category;
                BreadcrumbTrail = breadcrumbTrail;
            }
        }

        /// <summary>
        /// Replaced by a non-empty argument to SaveState; while it is empty, SaveState writes
        /// nothing.
        /// </summary>
        [XmlIgnore]
        public string SaveFileName { get; set; }
        [XmlIgnore]
        public string QueryBuilderSaveFileName { get; set; }
        /// <summary>
        /// Used by both SaveQueryResult and LoadQueryResult; only LoadQueryResult can replace it,
        /// through its filename argument.
        /// </summary>
        [XmlIgnore]
        public string QueryResultSaveFileName { get; set; }

        [XmlIgnore]
        public Random RandomGenerator { get; set; }

        /// <summary>
        /// True only while SaveState runs with the query result showing, so the saved XML records
        /// that a result was on screen and LoadState knows to read the separate result file.
        /// </summary>
        [ViewModelFactory.IgnoreCopy]
        public bool ShouldLoadQueryResult { get; set; }

        /// <summary>
        /// IsSaving and SaveStateAgain guard SaveState against overlapping runs; a call that
        /// arrives during a save only raises SaveStateAgain.
        /// </summary>
        protected bool IsSaving { get; set; }
        protected bool SaveStateAgain { get; set; }
        /// <summary>
        /// Marks the query result as changed since its last successful write; SaveQueryResult skips
        /// the write while this is false.
        /// </summary>
        protected bool QueryResultIsUpdated { get; set; }
        /// <summary>
        /// The same overlap guard as IsSaving and SaveStateAgain, applied to SaveQueryResult.
        /// </summary>
        protected bool IsSavingQueryResult { get; set; }
        protected bool SaveQueryResultAgain { get; set; }
        #endregion Properties

        #region Events

        public delegate void QueryStartedHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised from QueryResult_QueryResultChanged when the query result enters the Requesting
        /// state, with that handler's event args passed on.
        /// </summary>
        public event QueryStartedHandler QueryStarted;
        private void OnRaiseQueryStarted(EventArgs e)
        {
            if (QueryStarted != null)
            {
                QueryStarted(this, e);
            }
        }

        public delegate void QueryFinishedHandler(object sender, EventArgs e);
        public event QueryFinishedHandler QueryFinished;
        private void OnRaiseQueryFinished(EventArgs e)
        {
            if (QueryFinished != null)
            {
                QueryFinished(this, e);
            }
        }

        #endregion Events

        #region Constructors
        //Blank constructor for deserialization
        public MainPageViewModel()
        {
        }
        #endregion Constructors

        #region Initialization
        /// <summary>
        /// Must run before LoadState, because LoadState copies saved values onto the page objects
        /// created here rather than replacing them.
        /// </summary>
        public void Initialize()
        {
            // Create view models for the history, favorites, and query result
            FavoritesPage = new FavoritesPageViewModel(CyvaLor.History.HistoryLoader.FavoritesPageFileName);
            // FavoritesPage and HistoryPage are created before HomePage because the home page
            // constructor takes both of them.
            HistoryPage = new HistoryPageViewModel(CyvaLor.History.HistoryLoader.BrowsingHistoryFileName);
            QueryResult = new QueryResultViewModel();

            // Create the home page view model
            HomePage = new HomePageViewModel(HistoryPage, FavoritesPage);

            // Watch for network status change
            NetworkInformation.NetworkStatusChanged += NetworkInformation_NetworkStatusChanged;
            // Runs the network handler once straight away, so IsConnected reflects the current
            // state. The work is queued on the UI dispatcher, so IsConnected may not be set yet
            // when Initialize returns.
            NetworkInformation_NetworkStatusChanged(null);

            // Hook up page events

            BindHomePageEvents(HomePage);
            // All page selection events lead to InputSelected, and from there into DoQueryCommand.
            BindHistoryPageEvents(HistoryPage);
            BindFavoritesPageEvents(FavoritesPage);
            BindQueryResultEvents(QueryResult);

            // Create a new page stack
            PageStack = new ObservableCollection<ObservableObject>();
            // The stack starts empty, so GoBack returns false and an offline query puts the home
            // page up until something is pushed.
            RandomGenerator = new Random();

            // App attributes
            ShouldLoadQueryResult = false;
            IsSaving = false;
            SaveStateAgain = false;
            // Starts as true, so the first SaveQueryResult call writes even before any result
            // event has arrived.
            QueryResultIsUpdated = true;
            IsSavingQueryResult = false;
            SaveQueryResultAgain = false;

            Initialized = true;
        }
        #endregion Initialization

        #region QueryCommand (wired from QueryBox events)
        /// <summary>
        /// Offline, a query is dropped; the home page is shown only when the stack is empty, so the
        /// app still has a page. Online, PerformQuery does the work and checks connectivity again.
        /// </summary>
        public void DoQueryCommand(string query)
        {
            if (!IsConnected)
            {
                if (PageStack.Count == 0)
                    ChangePage(HomePage);
                return;
            }
            PerformQuery(query);
        }
        #endregion QueryCommand

        #region PageCommand (wired from examples page event)
        /// <summary>
        /// async void: the caller is not told when loading finishes or whether it failed. Events
        /// are bound before ChangePage, and ChangePage then stores the page as a wrapper carrying a
        /// copy of its trail.
        /// </summary>
        public async void DoExamplesCommand(string example)
        {
            // Load the selected page
            ExamplePageViewModel nextPage = await ExamplesLoader.Instance.getExamplePage(example);

            // Hook up the events
            nextPage.BindEvents();
            BindExamplePageEvents(nextPage);

            //Create new breadcrumb trail
            if (CurrentPage is ExamplePageViewModel)
            {
                ExamplePageViewModel currentPage = CurrentPage as ExamplePageViewModel;
                // The trail is copied rather than shared, so extending it does not change the
                // trail of the previous page that is still in the stack. Example: at "Math" with
                // trail [Examples], the next page gets [Examples, Math]. A page already on the
                // trail (a breadcrumb) gets the trail before it.
                nextPage.BreadcrumbTrail = new ObservableCollection<string>(
                    currentPage.BreadcrumbTrail.TakeWhile(crumb => crumb != example));
                // Equal counts mean TakeWhile met no crumb equal to the target, so the target is
                // not on the trail and the current category is appended. Example: trail [Examples,
                // Math] while at "Algebra", selecting "Examples": TakeWhile gives [], 0 is not 2,
                // and nothing is appended.
                if (nextPage.BreadcrumbTrail.Count == currentPage.BreadcrumbTrail.Count)
                    nextPage.BreadcrumbTrail.Add(currentPage.Category);
            }
            else if (CurrentPage is HomePageViewModel)
            {
                // An example page opened from the home page starts a trail with the single crumb
                // "Examples".
                nextPage.BreadcrumbTrail = new ObservableCollection<string>()
                {
                    "Examples"
                };
            }

            // Change to the new page
            ChangePage(nextPage);
        }

        #endregion PageCommand

        #region NetworkStatusChanged delegate
        private void NetworkInformation_NetworkStatusChanged(object sender)
        {
            // The check runs on the UI thread's dispatcher, so IsConnected change notifications
            // reach bindings on that thread. The returned async action is kept in a local and is
            // not awaited.
            var aw = Windows.ApplicationModel.Core.CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(
              async () =>
              {
                  bool isConnected = false;
                  ConnectionProfile internetConnectionProfile = NetworkInformation.GetInternetConnectionProfile();
                  // A connectivity level of ConstrainedInternetAccess or higher counts as
                  // connected, and the internet profile is checked first as the quick path.
                  if (internetConnectionProfile != null && internetConnectionProfile.GetNetworkConnectivityLevel() >= NetworkConnectivityLevel.ConstrainedInternetAccess)
                  {
                      IsConnected = true;
                      return;
                  }

                  
                  // Without a usable internet profile, every profile reported as connected is
                  // checked, and any one at that level is enough to set IsConnected. An empty or
                  // null result leaves it false.
                  var profileFilter = new ConnectionProfileFilter();
                  profileFilter.IsConnected = true;
                  var profiles = await NetworkInformation.FindConnectionProfilesAsync(profileFilter);
                  if (profiles != null && profiles.Count > 0)
                  {
                      foreach (var p in profiles)
                      {
                          isConnected |= p.GetNetworkConnectivityLevel() >= NetworkConnectivityLevel.ConstrainedInternetAccess;
                      }
                  }
                  IsConnected = isConnected;
              }));
        }
        #endregion NetworkStatusChanged delegate

        #region Page / Query Result Events

        /// <summary>
        /// Forwards the home page's request unchanged, so the home page's navigation goes through
        /// the same stack logic as the commands.
        /// </summary>
        private void HomePage_PageChange(object sender, ObservableObject page)
        {
            ChangePage(page);
        }

        /// <summary>
        /// Shared handler for selections from the home page's examples, history, favorites and
        /// example pages. Empty input stops here, before the connectivity check in DoQueryCommand.
        /// </summary>
        private void InputSelected(object sender, StringParameterEventArgs e)
        {
            var input = e.Value;
            
            // Don't do anythign for an empty input
            if (string.IsNullOrEmpty(input))
                return;

            DoQueryCommand(e.Value);
        }

        private void ExamplePage_SectionSelected(object sender, StringParameterEventArgs e)
        {
            DoExamplesCommand(e.Value);
        }

        /// <summary>
        /// Every state change marks the result as changed. Only Requesting and Cached trigger a
        /// save, and neither save is awaited. Other states just leave the result waiting for the
        /// next save.
        /// </summary>
        private void QueryResult_QueryResultChanged(object sender, QueryResultViewModel.QueryResultChangedEventArgs e)
        {
            var state = e.RequestState;
            QueryResultIsUpdated = true;

            if (state == QueryResultViewModel.RequestStates.Requesting)
            {
                OnRaiseQueryStarted(e);

                // InputText is assigned only when it differs, so an unchanged query raises no
                // extra change notification.
                if (InputText != QueryResult.Input)
                    InputText = QueryResult.Input;

                // Switch to the query result page
                ChangePage(QueryResult);

                //Add the item to the history
                HistoryPage.AddItem(e.QueryResult.Input, true);

                // Save the result right away to we preservce the request date (helps with cached results)
                var aw = SaveQueryResult(null, false);
            }
            else if (state == QueryResultViewModel.RequestStates.Cached)
            {
                // No matter what we save the result here to preserve the most recent view properties
                // and if we were able to generate a cached result
                var aw = SaveQueryResult(null, false);
            }
        }
        #endregion Page / Query Result Events

        #region PageStack/Navigation methods

        /// <summary>
        /// Resets navigation to the home page alone. Unlike ChangePage, it does not touch event
        /// bindings, share registration or QueryResult.
        /// </summary>
        public void ClearStack()
        {
            PageStack.Clear();
            PageStack.Add(HomePage);

            // The collection was changed in place, so PageStack change notification is raised by
            // hand for bindings to the property itself.
            RaisePropertyChanged(() => PageStack);
            CurrentPage = HomePage;
        }

        /// <summary>
        /// Pushes a page and makes it current. Selecting the current page again is a no-op, which
        /// also stops a second Requesting event from pushing the same result twice.
        /// </summary>
        public void ChangePage(ObservableObject page)
        {
            if (CurrentPage == page)
                return;

            // Sharing is registered only while a query result is showing, so it is removed before
            // every page change and added again below if the new page is a result.
            UnregisterForShare();

            // Discard subsequent query results in the stack
            if (PageStack.Count > 0 && page is QueryResultViewModel && PageStack[PageStack.Count - 1] is QueryResultViewModel)
            {
                // A result replacing a result takes its stack slot, so Back skips earlier results.
                // Example: [Home, Result A] plus Result B gives [Home, Result B].
                PageStack.RemoveAt(PageStack.Count - 1);
            }

            // Unbind current page events
            if (CurrentPage is ExamplePageViewModel)
            {
                UnbindExamplePageEvents(CurrentPage as ExamplePageViewModel);
            }

            // Add the page to the page stack
            if (page is ExamplePageViewModel)
            {
                // The trail is copied into a new list, so later edits to the live page's trail do
                // not change the saved entry.
                PageStack.Add(new ExamplesPageWrapper(
                    (page as ExamplePageViewModel).Category,
                    new List<string>((page as ExamplePageViewModel).BreadcrumbTrail)));
            }
            else
            {
                PageStack.Add(page);
            }
            RaisePropertyChanged(() => PageStack);

            // Set the current page view model
            CurrentPage = page;

            // Leaving for any non-result page resets the query result, so the next display starts
            // from a clean state.
            if (CurrentPage is QueryResultViewModel)
                RegisterForShare();
            else if (QueryResult != null)
                QueryResult.Reset();

            //Reset selections for new page
            if (CurrentPage is FavoritesPageViewModel)
            {
                FavoritesPageViewModel favoritesPage = CurrentPage as FavoritesPageViewModel;
                favoritesPage.ResetSelections();
            }
        }

        /// <summary>
        /// Pops the current page and shows the one below it. The method returns false, changing
        /// nothing, when that would leave the stack empty.
        /// </summary>
        public bool GoBack()
        {
            // Handle pagestack count for 0 and 1
            if (PageStack.Count < 2)
            {
                return false;
            }

            // Reset the query result
            if (CurrentPage == QueryResult && QueryResult != null)
            {
                QueryResult.Reset();
            }

            // Unhook events
            UnbindCurrentPageEvents();

            // No more sharing when we go back
            UnregisterForShare();
            
            // Remove the current page
            PageStack.RemoveAt(PageStack.Count - 1);
            // An example entry comes back as a new ExamplePageViewModel, so the page object shown
            // is not the one that was left earlier. Example: [Home, Wrapper(Math), Result] pops
            // Result and loads "Math" with its stored trail.
            CurrentPage = TranslateLastPageItem();
            RaisePropertyChanged(() => PageStack);

            // Back arrow logic
            if (CurrentPage is QueryResultViewModel)
                RegisterForShare();
            else if (CurrentPage is ExamplePageViewModel)
                BindExamplePageEvents(CurrentPage as ExamplePageViewModel);

            return true;
        }

        /// <summary>
        /// Some PageStack items serialize different than they should
        /// This code goes through the list and translates them
        /// </summary>
        protected ObservableObject TranslateLastPageItem()
        {
            // Handle null cases
            if (PageStack == null || PageStack.Count == 0)
                return null;

            // Get the value
            ObservableObject tmp = PageStack[PageStack.Count - 1];

            // Translate ExamplesPageWrapper
            if (tmp is ExamplesPageWrapper)
            {
                // Each call builds a new page from the wrapper's category, and its trail is copied
                // from the wrapper's list.
                ExamplePageViewModel retVal = new ExamplePageViewModel();
                retVal.LoadPage((tmp as ExamplesPageWrapper).Category);
                retVal.BreadcrumbTrail = 
                    new ObservableCollection<string>((tmp as ExamplesPageWrapper).BreadcrumbTrail);
                return retVal;
            }

            // Return the original item
            return tmp;
        }
        #endregion PageStack/Navigation methods

        #region Methods

        public async Task AddRemoveExampleSectionPin(string section, Rect rect, Placement placement)
        {
            // Example sections and single queries are pinned with slightly different tile colours.
            Color tileColor = Color.FromArgb(255, 254, 191, 4);

            // Toggles the pin: a pinned section is unpinned, and an unpinned one is pinned, both
            // with the same tile colour.
            if (StartScreen.IsExampleSectionPinned(section))
                await StartScreen.UnpinExamplesSection(section, rect, placement, tileColor);
            else
                await StartScreen.PinExamplesSection(section, rect, placement, tileColor);
        }

        public void AddRemoveFavoriteQuery(string query)
        {
            // Toggles the query between favorite and non-favorite.
            if (FavoritesPage.IsFavoriteQuery(query))
                FavoritesPage.RemoveItem(query, true);
            else
                FavoritesPage.AddItem(query, true);
        }

        public async Task AddRemoveQueryPin(string query, Rect rect, Placement placement)
        {
            Color tileColor = Color.FromArgb(255, 255, 193, 4);

            // Same toggle as for example sections, with the colour used for single queries.
            if (StartScreen.IsQueryPinned(query))
                await StartScreen.UnpinQuery(query, rect, placement, tileColor);
            else
                await StartScreen.PinQuery(query, rect, placement, tileColor);
        }

        protected void BindHomePageEvents(HomePageViewModel homePage)
        {
            // The home page's embedded example page is bound too, so its section and input
            // selections reach this view model. No method here unbinds the home page.
            homePage.PageChange += HomePage_PageChange;
            homePage.ExamplePage.InputSelected += InputSelected;
            homePage.ExamplePage.SectionSelected += ExamplePage_SectionSelected;
        }

        protected void BindHistoryPageEvents(HistoryPageViewModel historyPage)
        {
            historyPage.HistorySelected += InputSelected;
        }

        protected void BindFavoritesPageEvents(FavoritesPageViewModel favoritesPage)
        {
            favoritesPage.FavoriteSelected += InputSelected;
        }

        protected void BindQueryResultEvents(QueryResultViewModel queryResult)
        {
            // Each call adds handlers. Binding twice makes each event run twice, so every bind
            // must be paired with UnbindQueryResultEvents before the object is bound again or
            // replaced.
            queryResult.QueryResultChanged += QueryResult_QueryResultChanged;
            queryResult.QueryChanged += QueryResult_QueryChanged;
            queryResult.StateUpdated += StateUpdated;
        }

        protected void BindExamplePageEvents(ExamplePageViewModel examplePage)
        {
            // The same pairing rule applies: ChangePage and GoBack unbind an example page when it
            // stops being current, and GoBack and LoadState bind it when it becomes current again.
            examplePage.SectionSelected += ExamplePage_SectionSelected;
            examplePage.InputSelected += InputSelected;
        }

        protected void UnbindCurrentPageEvents()
        {
            // Only example pages carry per-page subscriptions that need undoing when the page is
            // left.
            if (CurrentPage is ExamplePageViewModel)
            {
                UnbindExamplePageEvents(CurrentPage as ExamplePageViewModel);
            }
        }

        protected void UnbindQueryResultEvents(QueryResultViewModel queryResult)
        {
            queryResult.QueryResultChanged -= QueryResult_QueryResultChanged;
            queryResult.QueryChanged -= QueryResult_QueryChanged;
            queryResult.StateUpdated -= StateUpdated;
        }

        protected void UnbindExamplePageEvents(ExamplePageViewModel examplePage)
        {
            examplePage.SectionSelected -= ExamplePage_SectionSelected;
            examplePage.InputSelected -= InputSelected;
            // Also undoes the page's own internal binding, which DoExamplesCommand set up with
            // BindEvents.
            examplePage.UnbindEvents();
        }

        private void StateUpdated(object sender)
        {
            // Only reacts to updates from a query result; it marks the result as changed and
            // starts a save without awaiting it.
            if (sender is QueryResultViewModel)
            {
                QueryResultIsUpdated = true;
                // No matter what we save the result here to preserve the most recent view properties
                // and if we were able to generate a cached result
                var aw = SaveQueryResult(null, false);
            }
        }

        private void QueryResult_QueryChanged(object sender, StringParameterEventArgs e)
        {
            // A null event or blank input is ignored; otherwise, a query changed from within the
            // result page starts a new query.
            if (e == null || string.IsNullOrWhiteSpace(e.Value))
            {
                return;
            }

            PerformQuery(e.Value);
        }

        public void RandomQuery()
        {
            if (!IsConnected)
            {
                if (PageStack.Count == 0)
                    ChangePage(HomePage);
                return;
            }

            ExamplesLoader loader = ExamplesLoader.Instance;
            int max = loader.InputsCollection.Count;
            // Random.Next(0, max) returns 0 up to max - 1, so every input can be picked. Example:
            // with 40 inputs, the index is 0 to 39.
            PerformQuery(loader.InputsCollection[RandomGenerator.Next(0, max)]);
        }

        protected void PerformQuery(string input)
        {
            // debug code
            if (input == SettingsConstants.DebugInputString)
            {
                AppEnvironment.ShowDebugMenu();

                // hack so we don;'t go to the debug menu again at the next tap
                var tmp = InputText;
                // Setting null and then the old value changes InputText twice, though it ends
                // where it started, so bindings see it update.
                InputText = null;
                InputText = tmp;
                return;
            }

            // The debug input is checked first, so it works even offline; any other empty input,
            // or any input while offline, stops here.
            if (string.IsNullOrEmpty(input) || !IsConnected)
                return;

            // reset CCP
            if (QueryResult != null)
            {
                // The old result is reset and unbound, so its events no longer reach this view
                // model.
                QueryResult.Reset();
                UnbindQueryResultEvents(QueryResult);
            }
            SystemLog.Instance.BeginSession();
            QueryResult = new QueryResultViewModel();
            // The new result is bound before navigation and the query. If a Requesting event then
            // follows, its ChangePage call finds the page already current and returns.
            BindQueryResultEvents(QueryResult);

            // Put the input in the Query box so that i cna be removed
            InputText = input;

            // Change the page
            ChangePage(QueryResult);

            // Perform the query
            QueryResult.PerformQuery(input);
        }
        #endregion Methods

        #region Methods-Serialization
        /// <summary>
        /// Writes this object as XML to SaveFileName. A call made during a save only sets
        /// SaveStateAgain, and the running save repeats itself once at the end.
        /// </summary>
        public async Task SaveState(string filename = null)
        {
            // handle re-entrancy on save, multiple methods can call save state
            // this one allows one save method to call save state if another save state within the same method
            // is currently happening. Will prevent the possibility of re-entracy.

            if (IsSaving)
            {
                // a save state operation is currently in progress, tell it it should call
                // save again once it is done, so that several quick successive calls
                // don't run several instances of the serializer at the same time
                SaveStateAgain = true;
                return;
            }

            if (!string.IsNullOrEmpty(filename))
            {
                SaveFileName = filename;
            }

            if (string.IsNullOrEmpty(SaveFileName))
            {
                return;
            }

            IsSaving = true;

            StorageFile file = null;
            try
            {
                // When the result is current it is the top stack item, because ChangePage and
                // GoBack leave the current page on top. It is taken off because the result is
                // saved in its own file by SaveQueryResult.
                ShouldLoadQueryResult = CurrentPage is QueryResultViewModel;
                if (ShouldLoadQueryResult)
                {
                    // Remove the query result from the stack while saving
                    PageStack.RemoveAt(PageStack.Count - 1);
                }

                SystemLog.Instance.Write("Started serializing MainPageViewModel...");
                // ReplaceExisting overwrites any previous state file under the same name.
                file = await ApplicationData.Current.LocalFolder.CreateFileAsync(SaveFileName, CreationCollisionOption.ReplaceExisting);
                using (var stream = await file.OpenStreamForWriteAsync())
                using (var storageWriter = new StreamWriter(stream))
                {
                    var serializer = new XmlSerializer(typeof (MainPageViewModel));
                    serializer.Serialize(storageWriter, this);
                }
                SystemLog.Instance.Write("Finished serializing MainPageViewModel...");
            }
            catch (Exception exp)
            {
                SystemLog.Instance.Write("=============================================================================================================================");
                SystemLog.Instance.Write("An exception was thrown while serializing MaingPageViewModel and QueryBuilder...");
                if (exp != null && !string.IsNullOrEmpty(exp.Message))
                {
                    SystemLog.Instance.Write(exp.Message);
                }
                if (exp != null && exp.InnerException != null && !string.IsNullOrEmpty(exp.InnerException.Message))
                {
                    SystemLog.Instance.Write(exp.InnerException.Message);
                }
                SystemLog.Instance.Write("=============================================================================================================================");
                // After a failure, this return runs only after the finally block, so the log save
                // and the pending repeat below are skipped.
                return;
            }
            finally
            {
                //Finally, make sure that all actions required when this object is serialized are carried out:

                //Indicate that the saving is completed.
                IsSaving = false;

                //Restore the query result view if needed
                if (ShouldLoadQueryResult)
                {
                    // Puts the current QueryResult back on top of the stack, whether or not
                    // serialization succeeded.
                    PageStack.Add(QueryResult);
                }
                ShouldLoadQueryResult = false;

            }

            // write log
            SystemLog.Instance.Save();

            // Handle the SaveStateAgain bool value in this function
            // to prevent race conditions and extra XML deserialization
            if (SaveStateAgain)
            {
                SaveStateAgain = false;
                // A null filename keeps the stored SaveFileName, so the repeat writes to the same
                // file as this save.
                await SaveState(filename);
            }
        }

        /// <summary>
        /// Reads the saved object into a separate instance and copies values onto the live pages,
        /// so bindings and handlers set up in Initialize stay valid. Any read or parse failure
        /// returns false before anything is changed.
        /// </summary>
        public async Task<bool> LoadState(string mainpageFilename, string querybuilderFilename)
        {
            MainPageViewModel viewModel = null;
            try
            {
                SystemLog.Instance.Write("Started deserializing MainPageViewModel...");
                StorageFile file = await ApplicationData.Current.LocalFolder.GetFileAsync(mainpageFilename);
                using (var stream = await file.OpenStreamForReadAsync())
                using (var storageReader = new StreamReader(stream))
                {
                    var serializer = new XmlSerializer(typeof(MainPageViewModel));
                    viewModel = (MainPageViewModel)serializer.Deserialize(storageReader);
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                SystemLog.Instance.Write("Finished deserializing MainPageViewModel...");
            }

            // A result was showing at save time, so the separate result file is read; that may
            // replace QueryResult.
            if (viewModel.ShouldLoadQueryResult)
            {
                await LoadQueryResult();
            }

            var newStack = new ObservableCollection<ObservableObject>();

            // Only home, history, favorites and example entries are rebuilt. Saved result entries
            // match no branch and are dropped; the only result that can be re-added is the loaded
            // QueryResult at the top.
            foreach (ObservableObject obj in viewModel.PageStack)
            {
                if (obj is HomePageViewModel)
                {
                    // The home page keeps its identity; only its selected view model and the three
                    // scroll offsets are copied over.
                    HomePage.SelectedViewModel = (obj as HomePageViewModel).SelectedViewModel;
                    HomePage.HistoryScrollOffset = (obj as HomePageViewModel).HistoryScrollOffset;
                    HomePage.FavoritesScrollOffset = (obj as HomePageViewModel).FavoritesScrollOffset;
                    HomePage.ExamplesScrollOffset = (obj as HomePageViewModel).ExamplesScrollOffset;
                    newStack.Add(HomePage);
                }
                else if (obj is HistoryPageViewModel)
                {
                    HistoryPage.ScrollOffset = (obj as HistoryPageViewModel).ScrollOffset;
                    newStack.Add(HistoryPage);
                }
                else if (obj is FavoritesPageViewModel)
                {
                    FavoritesPage.ScrollOffset = (obj as FavoritesPageViewModel).ScrollOffset;
                    newStack.Add(FavoritesPage);
                }
                else if (obj is ExamplesPageWrapper)
                {
                    newStack.Add(obj);
                }
            }

            // Handle the case where our query result is null
            if (QueryResult == null)
            {
                // Ensures a QueryResult exists, so later navigation and ChangePage's reset always
                // have an object to use.
                QueryResult = new QueryResultViewModel();
            }
            // What if the result is just the state?
            else if (!QueryResult.InInitialState)
            {
                // LoadQueryResult's failure path leaves InInitialState false, so a reset result
                // that kept its Input is also bound and pushed here.
                BindQueryResultEvents(QueryResult);
                InputText = QueryResult.Input;
                if (QueryResult.ExamplePage != null)
                    QueryResult.ExamplePage.LoadPage(QueryResult.ExamplePage.Category);

                // Only add the query result if we should since this will result in this object
                // being in the pagestack twice, once in CurrentPage and once in the stack
                newStack.Add(QueryResult);
            }

            PageStack = newStack;
            if (PageStack.Count >= 1)
            {
                // The top entry becomes the current page, with an example wrapper rebuilt into a
                // page and bound; an empty stack leaves no current page.
                CurrentPage = TranslateLastPageItem();
                if (CurrentPage is ExamplePageViewModel)
                    BindExamplePageEvents(CurrentPage as ExamplePageViewModel);
            }
            else
            {
                CurrentPage = null;
            }

            // Resume the query result if needed
            Resume();

            return true;
        }

        /// <summary>
        /// Saves the query result and the query builder apart from the main state.
        /// This is done after every state change of the QueryResult object.
        /// </summary>
        public async Task SaveQueryResult(string filename = null, bool roaming = false)
        {
            // A call that arrives while a write runs only sets SaveQueryResultAgain; the running
            // call repeats once when it is done.
            if (IsSavingQueryResult)
            {
                SaveQueryResultAgain = true;
                return;
            }

            // find out if we need to save the result by seeing if the query result has changed
            if (!QueryResultIsUpdated || QueryResult == null)
                return;

            try
            {
                SystemLog.Instance.Write("Started serializing QueryResultViewModel...");
                IsSavingQueryResult = true;
                // The result and the QueryBuilder singleton are written in this order to their own
                // files; a failure in either lands in the catch below.
                await SerializeReaderWriter.Write<QueryResultViewModel>(QueryResult, QueryResultSaveFileName);

                await SerializeReaderWriter.Write<QueryBuilder>(QueryBuilder.Instance, QueryBuilderSaveFileName);
                SystemLog.Instance.Write("Finished serializing QueryResultViewModel...");
                // Cleared only after both writes succeed, so the next call skips writing until a
                // result event marks the result changed again.
                QueryResultIsUpdated = false;
            }
            catch (Exception exp)
            {
                // A failed save leaves the result marked as updated, so the next call writes it.
                QueryResultIsUpdated = true;
                SystemLog.Instance.Write("=============================================================================================================================");
                SystemLog.Instance.Write("An exception was thrown while serializing QueryResultViewModel...");
                if (exp != null && !string.IsNullOrEmpty(exp.Message))
                {
                    SystemLog.Instance.Write(exp.Message);
                }
                if (exp != null && exp.InnerException != null && !string.IsNullOrEmpty(exp.InnerException.Message))
                {
                    SystemLog.Instance.Write(exp.InnerException.Message);
                }
                SystemLog.Instance.Write("=============================================================================================================================");
            }
            finally
            {
                IsSavingQueryResult = false;
            }

            // write log
            SystemLog.Instance.Save();

            // Handle the SaveQueryResultAgain bool value in this function
            // to prevent race conditions and extra XML deserialization
            if (SaveQueryResultAgain)
            {
                // Forced back to true because the save that just finished cleared it, though
                // another change came in while it ran.
                QueryResultIsUpdated = true;
                SaveQueryResultAgain = false;
                await SaveQueryResult(filename, roaming);
            }
        }
        /// <summary>
        /// Restores the QueryBuilder first, then the query result. An expired or unreadable result
        /// leaves the existing QueryResult in place, reset.
        /// </summary>
        public async Task LoadQueryResult(string filename = null, bool roaming = false)
        {
            if (!string.IsNullOrEmpty(filename))
            {
                QueryResultSaveFileName = filename;
            }

            QueryBuilder qb = await SerializeReaderWriter.Read<QueryBuilder>(QueryBuilderSaveFileName, roaming);
            // Saved values are copied into the existing singleton rather than replacing it, so
            // other holders of QueryBuilder.Instance see them.
            if (qb != null)
                ViewModelFactory.CopyPropertiesUsingReflection(qb, QueryBuilder.Instance);


            QueryResultViewModel qrvm = await SerializeReaderWriter.Read<QueryResultViewModel>(QueryResultSaveFileName, roaming);

            //QueryResult is null if the file is not created /deleted/corrupted/being saved.
            //Hence the QueryResultViewModel should be reset
            if (qrvm == null || qrvm.GetExpirationStatus() == QueryResultViewModel.RequestExpirationStatus.Expired)
            {
                QueryResult.Reset();
                // LoadState binds the result it restores, so this one, bound in Initialize, is
                // unbound first.
                UnbindQueryResultEvents(QueryResult);
                // Do not clear the query input. It messes up query suggestions during restore.
                if (qrvm != null)
                    QueryResult.Input = qrvm.Input;
                // Marking it as out of the initial state makes LoadState bind it and push it onto
                // the stack with its kept input.
                QueryResult.InInitialState = false;
                return;
            }

            QueryResult = qrvm;

            // The loaded result wires up its own internal events here; this view model's handlers
            // are added by LoadState when the result is not in its initial state.
            QueryResult.BindEvents();
            // The result now matches the file it came from, so there is nothing new to save yet.
            QueryResultIsUpdated = false;
        }

        /// <summary>
        /// Only a query result that is the current page is resumed; otherwise nothing happens.
        /// </summary>
        public void Resume()
        {
            // Resume the query result if it is supposed to be shown
            if (QueryResult != null && QueryResult == CurrentPage)
            {
                QueryResult.Resume();
            }
        }
        #endregion

        #region Share
        private void RegisterForShare()
        {
            DataTransferManager dataTransferManager = DataTransferManager.GetForCurrentView();
            // Called only after an unregister in ChangePage and GoBack, so the handler is added at
            // most once.
            dataTransferManager.DataRequested += ShareDataEventHandler;
        }

        private void UnregisterForShare()
        {
            // Any exception from getting the manager or removing the handler is swallowed, so page
            // changes go on regardless.
            try
            {
                DataTransferManager dataTransferManager = DataTransferManager.GetForCurrentView();
                dataTransferManager.DataRequested -= ShareDataEventHandler;
            }
            catch (Exception)
            { }
        }

        private void ShareDataEventHandler(DataTransferManager sender, DataRequestedEventArgs e)
        {
            // Both links and the text are built from QueryBuilder.Instance.Input, not from
            // QueryResult.
            Uri sourceUri = WebUtility.BuildWebLink(QueryBuilder.Instance.Input);
            Uri shareUri = WebUtility.BuildAppLink(WebUtility.AppLinkStyle.Input, QueryBuilder.Instance.Input);

            // Share the link to the results we display
            DataRequest request = e.Request;
            request.Data.Properties.Title = "WelviLia - " + QueryBuilder.Instance.Input;
            request.Data.Properties.Description = "WelviLia results for " + QueryBuilder.Instance.Input;

            // The plain-text form holds the input and the web link on two lines.
            request.Data.SetText("WelviLia: " + QueryBuilder.Instance.Input + "\n" + sourceUri.AbsoluteUri);

            // The input is HTML-encoded here; the title, description and plain text above use it
            // as is.
            string htmlFormat = "<p><b>WelviLia – " + System.Net.WebUtility.HtmlEncode(QueryBuilder.Instance.Input) + "</b></br>";
            htmlFormat += "<a href=\"" + shareUri.AbsoluteUri + "\">Open in the WelviLia app</a></br>";
            htmlFormat += "Or click the following link to go to the web version:</br>";
            htmlFormat += "<a href=\"" + sourceUri.AbsoluteUri + "\">" + sourceUri.AbsoluteUri + "</a></p>";
            // CreateHtmlFormat wraps the fragment in the clipboard HTML format that the share
            // target expects.
            request.Data.SetHtmlFormat(HtmlFormatHelper.CreateHtmlFormat(htmlFormat));
        }
        #endregion Share
    }
}
