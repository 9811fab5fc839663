/*
 * Keeps the user's favorite queries in an observable list ordered by HistoryItem's own comparison
 * and then reversed, mirrors up to the first twenty into TopFavorites, and writes the list with
 * SerializeReaderWriter to HistoryLoader.FavoritesPageFileName. The string constructor starts
 * LoadPage, which fills Favorites from HistoryLoader in the background. The add and remove methods
 * rebuild the collection, refresh TopFavorites through GetTopFavorites and raise a change for
 * Favorites. Commands route UI actions into these methods. Selection lives in each item's
 * IsSelected flag: SelectionChangedCommand sets it, and HasSelectedItems and RemoveItems read it.
 * FavoriteSelected fires for any non-empty query chosen on this page or the home page.
 */
using System;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Windows.Input;
using System.Xml.Serialization;
using CyvaLor.Common;
using CyvaLor.Core;
using System.Threading;
using static CyvaLor.Core.Events.StringParameterEvent;

namespace WelviLia.ViewModels
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using CyvaLor.History;

    using Windows.UI.Xaml.Controls;

    public class FavoritesPageViewModel : ObservableObject
    {
        /// <summary>
        /// Backing delegate for FavoriteSelected. It is null while nobody is subscribed.
        /// </summary>
        private StringParameterEventHandler eventHandler;
        public event StringParameterEventHandler FavoriteSelected
        {
            // Lock-free subscribe: it combines the handler with the value it read, and
            // CompareExchange stores the result only if the field still holds that value.
            // Otherwise the loop retries with the newer delegate, so two threads subscribing at
            // once cannot drop each other's handler.
            add
            {
                StringParameterEventHandler initial;
                StringParameterEventHandler current = eventHandler;
                do
                {
                    initial = current;
                    StringParameterEventHandler updated = (StringParameterEventHandler)System.Delegate.Combine(initial, value);
                    current = Interlocked.CompareExchange(ref eventHandler, updated, initial);
                }
                while (current != initial);
            }
            // Same retry loop as add. Delegate.Remove yields null once the last handler is gone,
            // which CheckAndRaiseInput treats as no subscribers.
            remove
            {
                StringParameterEventHandler initial;
                StringParameterEventHandler current = eventHandler;
                do
                {
                    initial = current;
                    StringParameterEventHandler updated = (StringParameterEventHandler)System.Delegate.Remove(initial, value);
                    current = Interlocked.CompareExchange(ref eventHandler, updated, initial);
                }
                while (current != initial);
            }
        }
        /// <summary>
        /// Raises FavoriteSelected only for a non-null, non-empty query and only when at least one
        /// handler is attached. Otherwise the call does nothing.
        /// </summary>
        private void CheckAndRaiseInput(string str)
        {
            if (!string.IsNullOrEmpty(str) && eventHandler != null)
                eventHandler(this, new StringParameterEventArgs(str));
        }

        public ICommand FavoriteInputCommand
        {
            // The command is created on first access and cached in _favoriteInputCommand, so each
            // later get returns the same instance.
            get { return _favoriteInputCommand ?? (_favoriteInputCommand = new RelayCommand<string>((string param) => { CheckAndRaiseInput(param); })); }
        }
        public ICommand DeleteInputCommand
        {
            // Deletion goes through RemoveFavoriteCommand and so through RemoveItem. RemoveItem
            // writes the favorites file itself, whatever its save argument says.
            get { return _deleteInputCommand ?? (_deleteInputCommand = new RelayCommand<string>((string param) => { RemoveFavoriteCommand.Execute(param); })); }
        }
  
        /// <summary>
        /// Leaves _loader unset, so LoadPage needs the string constructor, which is the only place
        /// _loader gets a value.
        /// </summary>
        public FavoritesPageViewModel()
        {
            
        }

        /// <summary>
        /// The zero-state flag starts from the app-wide FirstTimeFavorites value before loading
        /// begins.
        /// </summary>
        public FavoritesPageViewModel(string loadFileName)
        {
            FavoritesZeroState = AppEnvironment.FirstTimeFavorites;
            _loader = HistoryLoader.Instance;
            // LoadPage is async void, so the constructor returns before the favorites arrive, and
            // callers cannot await it or catch its exceptions.
            LoadPage(loadFileName);

        }
        /// <summary>
        /// FavoritesLoading stays true until a result has been applied, on both the null path and
        /// the filled path.
        /// </summary>
        public async void LoadPage(string loadFileName)
        {
            FavoritesLoading = true;

            HistoryItems favorites = await _loader.loadHistory(loadFileName);
            // A null result empties both lists. FavoritesZeroState keeps whatever value it already
            // had.
            if (favorites == null)
            {
                Favorites = null;
                TopFavorites = null;
                FavoritesLoading = false;
                return; // no favorites
            }
            // Any non-null load clears the zero state, both here and in the app-wide flag, even
            // when the loaded list is empty.
            AppEnvironment.FirstTimeFavorites = FavoritesZeroState = false;
            // Sort uses HistoryItem's own comparison, and Reverse then turns that into descending
            // order.
            favorites.Items.Sort();
            favorites.Items.Reverse();
            // The existing collection is cleared rather than replaced where possible, so views
            // bound to that instance receive the new items.
            if (Favorites == null)
            {
                Favorites = new ObservableCollection<HistoryItem>();
            }
            else
            {
                Favorites.Clear();
            }

            foreach (var item in favorites.Items)
            {
                // Every loaded favorite gets the same opaque color, ARGB 255, 0, 202, 82, which
                // AddItem also applies.
                item.Color = Windows.UI.Color.FromArgb(255, 0, 202, 82);
                Favorites.Add(item);
            }
            GetTopFavorites();
            RaisePropertyChanged(() => Favorites);
            FavoritesLoading = false;

        }

        /// <summary>
        /// Blank or whitespace-only queries are ignored. Otherwise the query is trimmed before it
        /// becomes a HistoryItem.
        /// </summary>
        public void AddItem(string query, bool save = false)
        {
            if (string.IsNullOrWhiteSpace(query))
                return;
            AppEnvironment.FirstTimeFavorites = FavoritesZeroState = false;
            AddItem(new HistoryItem(query.Trim()), save);
        }

        /// <summary>
        /// Re-adding a query replaces the stored item. Matching uses ordinal == on Query, and only
        /// the last match found is removed, so earlier duplicates would stay.
        /// </summary>
        public void AddItem(HistoryItem hi, bool save = false)
        {
            HistoryItem exists = null;
            hi.IsSelected = false;
            if (Favorites == null)
                Favorites = new ObservableCollection<HistoryItem>();

            foreach (var item in Favorites)
            {
                if (item.Query == hi.Query)
                {
                    exists = item;
                }
            }

            if (null != exists)
                Favorites.Remove(exists);

            hi.Color = Windows.UI.Color.FromArgb(255, 0, 202, 82);
            // The items are copied into a HistoryItems, sorted and reversed as in LoadPage, then
            // written back into the same collection. The new item therefore lands in sorted
            // position rather than at the end.
            var sorted = new HistoryItems();
            foreach (var item in Favorites)
            {
                sorted.Items.Add(item);
            }
            sorted.Items.Add(hi);
            sorted.Items.Sort();
            sorted.Items.Reverse();

            Favorites.Clear();
            foreach (var item in sorted.Items)
            {             
                Favorites.Add(item);
            }
            GetTopFavorites();

            // The list is persisted only when save is true. AddFavoriteCommand passes true.
            if (save)
                Save();

            RaisePropertyChanged(() => Favorites);
        }

        public bool IsFavoriteQuery(string query)
        {
            if (!string.IsNullOrEmpty(query) && Favorites != null)
            {
                foreach (var item in Favorites)
                {
                    // string.CompareTo compares by the current culture, unlike the ordinal == used
                    // in AddItem.
                    if (item.Query.CompareTo(query) == 0)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the first favorite whose Query compares equal, then rewrites the file. The save
        /// parameter is not consulted.
        /// </summary>
        public void RemoveItem(string query, bool save = false)
        {
            if (!string.IsNullOrEmpty(query) && Favorites != null)
            {
                foreach (var item in Favorites)
                {
                    if (item.Query.CompareTo(query) == 0)
                    {
                        Favorites.Remove(item);
                        GetTopFavorites();
                        RaisePropertyChanged(() => Favorites);

                        var saveHistory = new List<HistoryItem>();
                        foreach (var i in Favorites)
                        {
                            saveHistory.Add(i);
                        }

                        SerializeReaderWriter.Write(new HistoryItems(saveHistory), HistoryLoader.FavoritesPageFileName, true, true);
                        // Returning right after the removal also stops the foreach. Continuing to
                        // enumerate Favorites after modifying it would throw
                        // InvalidOperationException.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Which favorites go is decided by the IsSelected flags set through
        /// SelectionChangedCommand.
        /// </summary>
        public void RemoveItems(IEnumerable<HistoryItem> items)
        {
            if (null == Favorites)
                return;
            // Queries are collected first and removal runs on a copy, because removing from
            // Favorites while enumerating it would throw.
            var query_list = new List<string>();
            foreach (var item in Favorites)
            {
                if (item.IsSelected)
                {
                    query_list.Add(item.Query);
                }
            }

            var temp = new List<HistoryItem>();
            foreach (var item in Favorites)
            {
                temp.Add(item);
            }
            
            foreach (var query in query_list)
            {                
                // Every item with a matching query is removed, including unselected duplicates of
                // a selected query.
                temp.RemoveAll((HistoryItem o) => { return o.Query.CompareTo(query) == 0; });               
            }

            Favorites.Clear();
            foreach (var item in temp)
            {
                Favorites.Add(item);
            }
            GetTopFavorites();
            RaisePropertyChanged(() => Favorites);
            SerializeReaderWriter.Write(new HistoryItems(temp), HistoryLoader.FavoritesPageFileName, true, true);
        }

        /// <summary>
        /// After clearing, Favorites and TopFavorites are null, and the file is overwritten with an
        /// empty HistoryItems. A later AddItem recreates the collection.
        /// </summary>
        public void ClearFavorites()
        {
            if(Favorites != null)
                 Favorites.Clear();
            Favorites = null;
            TopFavorites = null;
            SerializeReaderWriter.Write(new HistoryItems(), HistoryLoader.FavoritesPageFileName, true, true);
            RaisePropertyChanged(() => Favorites);
        }

        public void ResetSelections()
        {
            if (Favorites != null)
            {
                foreach (var item in Favorites)
                {
                    item.IsSelected = false;
                }                
            }
        }
        
        public void Save()
        {
            // A null or empty list is never written, so emptying the file goes through
            // ClearFavorites, RemoveItem or RemoveItems instead.
            if (Favorites != null && Favorites.Count > 0)
            {
                var saveHistory = new List<HistoryItem>();
                foreach (var item in Favorites)
                {
                    saveHistory.Add(item);
                }

                SerializeReaderWriter.Write(new HistoryItems(saveHistory), HistoryLoader.FavoritesPageFileName, true, true);
            }

        }

        /// <summary>
        /// Lets a favorite clicked on the home page raise FavoriteSelected, with the same
        /// empty-query filtering as this page.
        /// </summary>
        public void HomePageFavoriteSelected(string query) //when a user clicks a favorite query on the home page, raise the favorite selected event.
        {
            CheckAndRaiseInput(query);
        }

        /// <summary>
        /// With 21 favorites, the check fires at the 21st item: TopFavorites holds the first 20 and
        /// MoreFavorites is true. With exactly 20, the loop ends normally and MoreFavorites is
        /// false.
        /// </summary>
        public void GetTopFavorites()
        {
            // Any list made here is replaced below, either by null when Favorites is null or
            // empty, or by the new list topFavorites.
            if (TopFavorites == null)
                TopFavorites = new List<HistoryItem>();
            // A null or empty Favorites leaves TopFavorites null. MoreFavorites keeps its previous
            // value.
            if (Favorites == null || Favorites.Count == 0)
            {
                TopFavorites = null;
                return;
            }

            var topFavorites = new List<HistoryItem>();
            int maxTopFavorites = 20;
            int count = 0;
            foreach (var item in Favorites)
            {
                if(count == maxTopFavorites)
                {
                    TopFavorites = topFavorites;
                    if(Favorites.Count > count)
                    {
                        MoreFavorites = true;
                    }
                    else
                    {
                        MoreFavorites = false;
                    }
                    return;
                }
                topFavorites.Add(item);
                count++;
            }
            TopFavorites = topFavorites;
            MoreFavorites = false;
        }

        /// <summary>
        /// Computed on every read from the IsSelected flags. ExecuteSelectionChangedCommand raises
        /// a change for it after updating those flags.
        /// </summary>
        public bool HasSelectedItems
        {
            get
            {
                if (Favorites == null)
                    return false;
                foreach (var t in Favorites)
                {
                    if (t is HistoryItem)
                    {
                        if (t.IsSelected) return true;
                    }
                }
                return false;
            }
        }
      
        /// <summary>
        /// For XmlSerializer, the collection is written as a historyitems element with one
        /// historyitem child per entry. The members marked XmlIgnore are left out.
        /// </summary>
        [XmlArray("historyitems"), XmlArrayItem("historyitem", typeof(HistoryItem))]
        public ObservableCollection<HistoryItem> Favorites // used for serialization
        {
            get { return _favorites; }
            set
            {
                SetBackingFieldAndNotify(ref _favorites, value, null, false);
            }
        }      

        /// <summary>
        /// Starts as an empty collection, so the first LoadPage fills this instance instead of
        /// creating a new one.
        /// </summary>
        private ObservableCollection<HistoryItem> _favorites = new ObservableCollection<HistoryItem>();

        
        [XmlIgnore] 
        public bool MoreFavorites
        {
            get { return _morefavorites; }
            set
            {
                SetBackingFieldAndNotify(ref _morefavorites, value, null, false);
            }
        }
        private bool _morefavorites;
        
        [XmlIgnore] 
        public List<HistoryItem> TopFavorites
        {
            get { return _topfavorites; }
            set
            {
                SetBackingFieldAndNotify(ref _topfavorites, value, null, false);
            }
        }
        private List<HistoryItem> _topfavorites = new List<HistoryItem>();

        [XmlIgnore]
        public bool FavoritesLoading
        {
            get { return _favoritesloading; }
            set
            {
                SetBackingFieldAndNotify(ref _favoritesloading, value, null, false);
            }
        }
        /// <summary>
        /// Starts true, so a view shows loading until LoadPage finishes. With the parameterless
        /// constructor it stays true.
        /// </summary>
        private bool _favoritesloading = true;

        [XmlIgnore]
        public bool FavoritesZeroState
        {
            get { return _favoriteszerostate; }
            set
            {
                SetBackingFieldAndNotify(ref _favoriteszerostate, value, null, false);
            }
        }
        private bool _favoriteszerostate = false;
        

        [XmlIgnore]
        public RelayCommand<SelectionChangedEventArgs> SelectionChangedCommand
        {
            get
            {
                return _selectionChangedCommand ?? (_selectionChangedCommand = new RelayCommand<SelectionChangedEventArgs>(
                                                                                                                           (SelectionChangedEventArgs param) =>
                                                                                                                           {
                                                                                                                               this.ExecuteSelectionChangedCommand(param);
                                                                                                                           }
                                                                                         ));
            }
        }
 
        /// <summary>
        /// args must be a SelectionChangedEventArgs whose added and removed items are HistoryItems.
        /// Otherwise the as-cast or the casts below throw.
        /// </summary>
        void ExecuteSelectionChangedCommand(object args)
        {
            var e = args as SelectionChangedEventArgs;
            foreach (var added in e.AddedItems)
            {
                ((HistoryItem)added).IsSelected = true;                
            }
            foreach (var removed in e.RemovedItems)
            {
                ((HistoryItem)removed).IsSelected = false;
            }
            RaisePropertyChanged(() => HasSelectedItems);
        }

        [XmlIgnore]
        public ICommand AddFavoriteCommand
        {
            // Adds the query and saves immediately. Blank queries are still ignored by AddItem.
            get { return _addFavoriteCommand ?? (_addFavoriteCommand = new RelayCommand<string>((string param) => { AddItem(param, true); })); }
        }

        [XmlIgnore]
        public ICommand ClearFavoritesCommand
        {
            get { return _clearFavoritesCommand ?? (_clearFavoritesCommand = new RelayCommand(() => { ClearFavorites(); })); }
        }

        [XmlIgnore]
        public ICommand RemoveFavoriteCommand
        {
            get { return _removeFavoriteCommand ?? (_removeFavoriteCommand = new RelayCommand<string>((string param) => { RemoveItem(param); })); }
        }

        [XmlIgnore]
        public ICommand RemoveFavoritesCommand
        {
            get { return _removeFavoritesCommand ?? (_removeFavoritesCommand = new RelayCommand<IEnumerable<HistoryItem>>((IEnumerable<HistoryItem> param) => { RemoveItems(param); })); }
        }


        private readonly HistoryLoader _loader;
        private RelayCommand<string> _favoriteInputCommand;
        private RelayCommand<string> _deleteInputCommand;
        private RelayCommand<string> _addFavoriteCommand;
        private RelayCommand _clearFavoritesCommand;
        private RelayCommand<string> _removeFavoriteCommand;
        /// <summary>
        /// Null until a view stores a scroll position. The setter notifies bindings like the other
        /// properties.
        /// </summary>
        private Nullable<double> _scrollOffset = null;
        [XmlIgnore]
        public Nullable<double> ScrollOffset
        {
            get { return _scrollOffset; }
            set
            {
                SetBackingFieldAndNotify(ref _scrollOffset, value);
            }
        }
        
        private RelayCommand<IEnumerable<HistoryItem>> _removeFavoritesCommand;
        private RelayCommand<Windows.UI.Xaml.Controls.SelectionChangedEventArgs> _selectionChangedCommand;
    }
}
