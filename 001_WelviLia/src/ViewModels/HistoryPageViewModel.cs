/*
 * Keeps browsing history for display in three shapes. MonthlyItems groups entries into months,
 * then days, then queries, with months and days kept newest first. AllItems is a flat list of rows
 * in which repeated day labels are blanked. TopHistory holds up to fourteen recolored entries. The
 * loading constructor creates the lookups and starts LoadPage, which replays each loaded entry
 * through AddItem. AddItem and RemoveItem keep HistoryItems, both lookups, MonthlyItems and
 * AllItems in step; with save set, they recolor each month and write the file, and events pass a
 * chosen query or a changed item to listeners.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

using CyvaLor.Common;
using CyvaLor.Core;
using CyvaLor.Core.Events;

using Windows.UI.Core;

using WelviLia;
using WelviLia.ViewModels;
using CyvaLor.History;

namespace WelviLia.ViewModels
{
    public class HistoryPageViewModel : ObservableObject
    {
        public event StringParameterEvent.StringParameterEventHandler HistorySelected;
        /// <summary>
        /// Raises HistorySelected only for a non-empty query, and only when something has
        /// subscribed.
        /// </summary>
        void CheckAndRaiseInput(string str)
        {
            
            if (!String.IsNullOrEmpty(str))
            {
                if (HistorySelected != null)
                    HistorySelected(this, new StringParameterEvent.StringParameterEventArgs(str));
            }
        }
        private CyvaLor.Core.RelayCommand<string> _historyInputCommand;
        /// <summary>
        /// The command is built on first read and then reused. Its parameter goes through
        /// CheckAndRaiseInput, so a null or empty parameter raises nothing.
        /// </summary>
        public ICommand HistoryInputCommand
        {
            get
            {
                if (_historyInputCommand == null)
                {
                    _historyInputCommand = new CyvaLor.Core.RelayCommand<string>(
                    (param) =>
                    {
                        CheckAndRaiseInput(param);
                    }
                    );
                }
                return _historyInputCommand;
            }
        }
        
        
        private ObservableCollection<MonthItemViewModel> _monthlyItems = new ObservableCollection<MonthItemViewModel>();
        private ObservableCollection<DatedItem> _allItems = new ObservableCollection<DatedItem>();
        private List<HistoryItem> _tophistory = new List<HistoryItem>();
        /// <summary>
        /// Starts true. LoadPage sets it false when it finishes, on both the empty path and the
        /// filled path.
        /// </summary>
        private bool _historyloading = true;
        private readonly HistoryLoader _loader;
        private double? _scrollOffset = null;
        public double? ScrollOffset
        {
            get
            {
                return _scrollOffset;
            }
            set
            {
                SetBackingFieldAndNotify(ref _scrollOffset, value);
            }
        }

        /// <summary>
        /// XmlIgnore keeps XmlSerializer from reading or writing this view collection and the other
        /// marked properties below.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ObservableCollection<MonthItemViewModel> MonthlyItems
        {
            get
            {
                return _monthlyItems;
            }

            set
            {
                SetBackingFieldAndNotify(ref _monthlyItems, value);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public List<HistoryItem> TopHistory
        {
            get
            {
                return _tophistory;
            }

            set
            {

                SetBackingFieldAndNotify(ref _tophistory, value);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public ObservableCollection<DatedItem> AllItems
        {
            get
            {
                return _allItems;
            }
            set
            {

                SetBackingFieldAndNotify(ref _allItems, value);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool HistoryLoading
        {
            get
            {
                return _historyloading;
            }
            set
            {
                SetBackingFieldAndNotify(ref _historyloading, value);
            }
        }

        /// <summary>
        /// The loading constructor sets this from AppEnvironment.FirstTimeHistory. It is cleared
        /// together with that flag once history is loaded or a query is added.
        /// </summary>
        private bool _historyzerostate = false;
        [System.Xml.Serialization.XmlIgnore]
        public bool HistoryZeroState
        {
            get
            {
                return _historyzerostate;
            }
            set
            {
                SetBackingFieldAndNotify(ref _historyzerostate, value);
            }
        }

        /// <summary>
        /// MonthLookup keys are the first day of a local month, and DayLookup keys are a local date
        /// at midnight. Both are built from the same Year, Month and Day parts, so AddItem and
        /// RemoveItem find the same entries.
        /// </summary>
        protected Dictionary<DateTime, MonthItemViewModel> MonthLookup { get; set; }
        protected Dictionary<DateTime, DayItemViewModel> DayLookup { get; set; }
        protected HistoryItems HistoryItems { get; set; }

        /// <summary>
        /// Returns null on an instance built without the loading constructor. Otherwise it returns
        /// a new list of every day view, newest date first.
        /// </summary>
        public IEnumerable<DayItemViewModel> GetDayItems()
        {
            if (DayLookup == null)
            {
                return null;
            }
            // Sorting the keys and then reversing them gives descending order. For example, keys
            // for days 3, 1 and 2 of one month come out as 3, 2, 1.
            var days = new List<DateTime>(DayLookup.Keys);
            days.Sort();
            days.Reverse();
            var list = new List<DayItemViewModel>();
            foreach (var date in days)
            {
                list.Add(DayLookup[date]);
            }
            return list;
        }
        [System.Xml.Serialization.XmlIgnore]
        public ICommand ClearHistoryCommand
        {
            get
            {
                if (_clearHistoryCommand == null)
                {
                    _clearHistoryCommand = new CyvaLor.Common.RelayCommand(
                    () =>
                    {
                        ClearHistory();
                    }
                    );
                }
                return _clearHistoryCommand;
            }
        }

        private CyvaLor.Common.RelayCommand _clearHistoryCommand;

        [System.Xml.Serialization.XmlIgnore]
        public ICommand RemoveHistoryCommand
        {
            get
            {
                if (_removeHistoryCommand == null)
                {
                    _removeHistoryCommand = new CyvaLor.Core.RelayCommand<string>(
                    (param) =>
                    {
                        // With save set, RemoveItem recolors the months and writes the file before
                        // the emptiness check below runs.
                        RemoveItem(param, true);
                        // Save never writes an empty history, so removing the last entry clears it.
                        if (HistoryItems.Items.Count == 0)
                        {
                            ClearHistory();
                        }
                    }
                    );
                }
                return _removeHistoryCommand;
            }
        }

        private CyvaLor.Core.RelayCommand<string> _removeHistoryCommand;
        public delegate void ItemCollectionChanged(object sender, HistoryItem item);
        public event ItemCollectionChanged HistoryCollectionChanged;

        /// <summary>
        /// Ignores a null item. ClearHistory signals a full clear by invoking the event itself with
        /// a null item.
        /// </summary>
        protected void CheckAndRaiseHistoryCollectionChanged(HistoryItem item)
        {
            if (item != null)
            {

                if (HistoryCollectionChanged != null)
                    HistoryCollectionChanged(this, item);
            }
        }
        /// <summary>
        /// Leaves the lookups, HistoryItems and the loader unset, so GetDayItems returns null for
        /// such an instance.
        /// </summary>
        public HistoryPageViewModel()
        {

        }
        /// <summary>
        /// The lookups and HistoryItems must exist before LoadPage runs, because AddItem reads
        /// them. LoadPage is async void, so the constructor returns before loading ends, and
        /// HistoryLoading reports when it does.
        /// </summary>
        public HistoryPageViewModel(string loadFileName)
        {
            HistoryZeroState = AppEnvironment.FirstTimeHistory;
            MonthLookup = new Dictionary<DateTime, MonthItemViewModel>();
            DayLookup = new Dictionary<DateTime, DayItemViewModel>();
            HistoryItems = new HistoryItems();
            _loader = HistoryLoader.Instance;
            LoadPage(loadFileName);
        }

        public async void LoadPage(string loadFileName)
        {
            HistoryLoading = true;
            HistoryItems items = await _loader.loadHistory(loadFileName);
            // A missing or empty result only ends the loading state. The zero state and the
            // existing collections are left as they were.
            if (items == null || items.Items.Count == 0)
            {
                HistoryLoading = false;
                return;
            }
            AppEnvironment.FirstTimeHistory = HistoryZeroState = false;
            // Clears the lookups and MonthlyItems before the replay; AllItems and HistoryItems are
            // not cleared here.
            MonthLookup.Clear();
            DayLookup.Clear();
            MonthlyItems.Clear();
            // Sort followed by Reverse replays entries in the reverse of HistoryItem's own
            // ordering. AddItem then places each one by its local date, and no save happens during
            // the replay.
            items.Items.Sort();
            items.Items.Reverse();
            foreach (var history in items.Items)
            {
                AddItem(history);
            }
            GetTopHistory();
            // The colors are applied once, after every add, because AddItem recolors only when it
            // saves.
            generateGradient(243, 124, 32, 216, 52, 33, MonthLookup);
            HistoryLoading = false;

        }

        /// <summary>
        /// Blank or whitespace-only queries are ignored. Others are trimmed and stamped by a new
        /// HistoryItem.
        /// </summary>
        public void AddItem(string query, bool save = false)
        {
            if (String.IsNullOrWhiteSpace(query))
            {
                return;
            }
            AppEnvironment.FirstTimeHistory = HistoryZeroState = false;
            AddItem(new HistoryItem(query.Trim()), save);
            // If the two first rows carry the same day label, the second is blanked so only the
            // top row heads that day. For example, labels "X" and "X" become "X" and "".
            if (AllItems.Count > 1 && AllItems[1].date.CompareTo(AllItems[0].date) == 0)
            {
                AllItems[1].date = "";
            }
            GetTopHistory();

        }

        /// <summary>
        /// Places one entry into its day and month, creating and ordering those groups as needed.
        /// It mirrors the entry in AllItems and HistoryItems, optionally recolors and saves, and
        /// raises HistoryCollectionChanged.
        /// </summary>
        public void AddItem(HistoryItem hi, bool save = false)
        {
            // Removing any entry with the same query first keeps each query once across all
            // collections. That removal does not save, but it refreshes TopHistory and raises the
            // change event for the old entry.
            RemoveItem(hi.Query);

            // Grouping uses the local date, so an entry stored in UTC falls on the day the user
            // saw.
            var year = hi.DateTime.ToLocalTime().Year;
            var month = hi.DateTime.ToLocalTime().Month;
            var day = hi.DateTime.ToLocalTime().Day;

            var dayVM = new DayItemViewModel
            {
                Year = year,
                Month = month,
                Day = day
            };
            var dayKey = new DateTime(dayVM.Year, dayVM.Month, dayVM.Day);

            var monthVM = new MonthItemViewModel
            {
                Month = month,
                Year = year
            };
            var monthKey = new DateTime(monthVM.Year, monthVM.Month, 1);

            // A row already in AllItems with exactly the same DateTime means no new row is added
            // for this entry. RemoveItem relies on this when it finds no row for a query.
            bool addDate = true;
            foreach (DatedItem ditem in AllItems)
            {
                if (ditem.DateTime.CompareTo(hi.DateTime) == 0)
                {
                    addDate = false;
                    break;
                }
            }

            // The day already exists, so only the entry's place inside that day has to be found.
            if (DayLookup.ContainsKey(dayKey))
            {
                dayVM = DayLookup[dayKey];
                int pos = 0, pos_all = 0;


                // pos counts leading items that hi does not compare greater than. If hi is greater
                // than the second item but not the first, pos is 1 and hi is inserted at index 1.
                foreach (var h in dayVM.Items)
                {
                    if (hi.CompareTo(h) == 1)
                    {
                        break;
                    }
                    pos++;
                    pos_all++;
                }

                if (pos >= dayVM.Items.Count)
                {
                    if (addDate)
                    {
                        DatedItem di = new DatedItem(hi);
                        di.date = dayVM.DateString;
                        AllItems.Add(di);
                    }
                    dayVM.Items.Add(hi);
                }
                else
                {

                    if (addDate)
                    {
                        DatedItem di = new DatedItem(hi);
                        di.date = dayVM.DateString;
                        AllItems.Insert(pos, di);
                    }
                    dayVM.Items.Insert(pos, hi);
                }

                // The month is found again here, but it is not read afterwards in this branch.
                if (MonthLookup.ContainsKey(monthKey))
                {
                    monthVM = MonthLookup[monthKey];
                }

            }
            else
            {

                // A new day needs its month, which is found or created and inserted into
                // MonthlyItems in order. The day is then inserted into that month.
                int pos_month = 0, pos_all = 0;

                if (MonthLookup.ContainsKey(monthKey))
                {
                    monthVM = MonthLookup[monthKey];
                }
                else
                {
                    if (MonthlyItems == null)
                    {
                        MonthlyItems = new ObservableCollection<MonthItemViewModel>();
                    }
                    // Months stay newest first. The walk stops at the first older month, and
                    // pos_all adds up the day groups of each newer month. For example, with months
                    // 5 and 3 of one year, adding month 4 stops at month 3 with pos_month 1.
                    foreach (var item in MonthlyItems)
                    {
                        if (monthVM.Year > item.Year || (monthVM.Year == item.Year && monthVM.Month > item.Month))
                        {
                            break;
                        }
                        pos_month++;
                        pos_all += item.DailyItems.Count;
                    }

                    if (pos_month >= MonthlyItems.Count)
                    {
                        MonthlyItems.Add(monthVM);
                    }
                    else
                    {
                        MonthlyItems.Insert(pos_month, monthVM);
                    }
                    MonthLookup.Add(monthKey, monthVM);


                }

                // A new day holds only this entry, so index 0 is its place.
                dayVM.Items.Insert(0, hi);

                pos_month = 0;

                // Days inside a month stay newest first. With days 20 and 10, adding day 15 stops
                // at day 10, so pos_month is 1 and pos_all grows by 1.
                foreach (var dayItem in monthVM.DailyItems)
                {
                    if (dayVM.Day > dayItem.Day)
                    {
                        break;
                    }
                    pos_month++;
                    pos_all++;

                }
                if (pos_month >= monthVM.DailyItems.Count)
                {
                    if (addDate)
                    {

                        DatedItem di = new DatedItem(hi);
                        di.date = dayVM.DateString;
                        AllItems.Add(di);
                    }
                    monthVM.DailyItems.Add(dayVM);
                }
                else
                {
                    if (addDate)
                    {

                        DatedItem di = new DatedItem(hi);
                        di.date = dayVM.DateString;
                        AllItems.Insert(pos_all, di);
                    }
                    monthVM.DailyItems.Insert(pos_month, dayVM);
                }
                // This key is built the same way as dayKey above, so later lookups and RemoveItem
                // find this day.
                DayLookup.Add(new DateTime(dayVM.Year, dayVM.Month, dayVM.Day), dayVM);
            }

            // The entry joins HistoryItems only after RemoveItem has taken out any older entry
            // with the same query.
            HistoryItems.Items.Add(hi);

            // Blanks the last row's label if any earlier non-blank label matches it. For example,
            // labels "A", "", "A" become "A", "", "". The loop runs only when there are at least
            // two rows, and only the last row is ever changed.
            for (int i = AllItems.Count - 1; i > 0; i--)
            {
                if (AllItems.Count <= 1 || !string.IsNullOrEmpty(AllItems[i - 1].date))
                {
                    if (AllItems.Count > 1 && AllItems[i - 1].date.CompareTo(AllItems[AllItems.Count - 1].date) == 0)
                    {
                        AllItems[AllItems.Count - 1].date = "";
                    }
                }
            }

            // Saving also recolors every month first, so the stored entries carry their gradient
            // colors.
            if (save)
            {
                generateGradient(243, 124, 32, 216, 52, 33, MonthLookup);
                Save();
            }
            CheckAndRaiseHistoryCollectionChanged(hi);
        }
        /// <summary>
        /// Removes the first entry whose query matches exactly, along with its row, and empties out
        /// day and month groups that end up empty. Unless save is set, nothing is written.
        /// </summary>
        public void RemoveItem(string query, bool save = false)
        {
            HistoryItem hitem = null;
            int pos_all = 0;
            // Because AddItem removes an entry with the same query before adding, this class's own
            // adds leave at most one match.
            foreach (var item in HistoryItems.Items)
            {
                if (item.Query == query)
                {
                    hitem = item;
                    break;
                }
            }
            // pos_all ends at AllItems.Count when no row holds the query.
            foreach (DatedItem ditem in AllItems)
            {
                if (ditem.Query == query)
                {
                    break;
                }
                pos_all++;
            }
            // An unknown query changes nothing, refreshes nothing and raises no event.
            if (hitem == null)
            {
                return;
            }


            HistoryItems.Items.Remove(hitem);

            // The local date parts are recomputed just as AddItem computes them, so dayKey matches
            // the key under which the day was stored.
            var year = hitem.DateTime.ToLocalTime().Year;
            var month = hitem.DateTime.ToLocalTime().Month;
            var day = hitem.DateTime.ToLocalTime().Day;

            var dayVM = new DayItemViewModel
            {
                Year = year,
                Month = month,
                Day = day
            };
            var dayKey = new DateTime(dayVM.Year, dayVM.Month, dayVM.Day);

            // Before removing a row that carries its day's label, the label moves to the next row
            // if that row has a blank label, so the day keeps a heading. A query that shares its
            // time with another has no row of its own (pos_all equals AllItems.Count then).
            if (pos_all < AllItems.Count)
            {
                if (!string.IsNullOrEmpty(AllItems[pos_all].date) && AllItems.Count > pos_all + 1 && string.IsNullOrEmpty(AllItems[pos_all + 1].date))
                {
                    AllItems[pos_all + 1].date = AllItems[pos_all].date;
                }
                AllItems.RemoveAt(pos_all);
            }


            // An emptied day leaves its month and DayLookup. A month left with no days also leaves
            // MonthLookup and MonthlyItems.
            if (DayLookup.ContainsKey(dayKey))
            {
                dayVM = DayLookup[dayKey];
                dayVM.Items.Remove(hitem);
                if (dayVM.Items.Count == 0)
                {
                    var monthVM = new MonthItemViewModel
                    {
                        Year = year,
                        Month = month
                    };
                    var monthKey = new DateTime(monthVM.Year, monthVM.Month, 1);
                    if (MonthLookup.ContainsKey(monthKey))
                    {
                        monthVM = MonthLookup[monthKey];
                        monthVM.DailyItems.Remove(dayVM);
                        if (monthVM.DailyItems.Count == 0)
                        {
                            MonthLookup.Remove(monthKey);
                            MonthlyItems.Remove(monthVM);
                        }
                    }
                    DayLookup.Remove(dayKey);
                }
            }
            if (save)
            {
                generateGradient(243, 124, 32, 216, 52, 33, MonthLookup);
                Save();
            }
            // TopHistory is rebuilt on every successful removal, whether or not the history is
            // saved.
            GetTopHistory();
            CheckAndRaiseHistoryCollectionChanged(hitem);
        }

        /// <summary>
        /// Colors each month's entries on its own, stepping from the start color to the end color
        /// over that month's items in day order. For example, a month of four items with the
        /// arguments used here gets red steps of 9, green steps of 24 and blue steps of about
        /// 0.333. That gives (243,124,32), (234,100,32), (225,76,32) and then the end color
        /// (216,52,33), since the byte casts truncate.
        /// </summary>
        private void generateGradient(float redStart, float greenStart, float blueStart, float redEnd, float greenEnd, float blueEnd, Dictionary<DateTime, MonthItemViewModel> monthLookup)
        {
            foreach (var monthData in monthLookup.Values)
            {
                int totalItems = 0;
                foreach (var day in monthData.DailyItems)
                {
                    totalItems += day.Items.Count;
                }
                // totalItems becomes the number of steps: a single item gets the start color, and
                // a month with no items is skipped.
                totalItems--;
                float redPos = redStart, greenPos = greenStart, bluePos = blueStart;
                if (totalItems == 0)
                {
                    monthData.DailyItems[0].Items[0].Color = Windows.UI.Color.FromArgb(255, (byte)redPos, (byte)greenPos, (byte)bluePos);
                    continue;
                }
                else if (totalItems < 0)
                {
                    continue;
                }
                // Each increment is the size of the change, rounded to six decimals; its direction
                // is applied when stepping.
                float redInc = (float)Math.Round((Math.Max(redStart, redEnd) - Math.Min(redStart, redEnd)) / totalItems, 6);
                float greenInc = (float)Math.Round((Math.Max(greenStart, greenEnd) - Math.Min(greenStart, greenEnd)) / totalItems, 6);
                float blueInc = (float)Math.Round((Math.Max(blueStart, blueEnd) - Math.Min(blueStart, blueEnd)) / totalItems, 6);
                foreach (var dayData in monthData.DailyItems)
                {
                    //setting the last query of the last day to be the color specified as the end color of the gradient.
                    foreach (var historyItem in dayData.Items)
                    {

                        // Days run newest first, so the last day in the list is the oldest. The
                        // last item of that day, and any item there comparing equal to it, gets
                        // the exact end color so rounding cannot keep the gradient short of it.
                        if (monthData.DailyItems[monthData.DailyItems.Count - 1].DateString.CompareTo(dayData.DateString) == 0 && dayData.Items[dayData.Items.Count - 1].CompareTo(historyItem) == 0)
                        {
                            historyItem.Color = Windows.UI.Color.FromArgb(255, (byte)redEnd, (byte)greenEnd, (byte)blueEnd);
                        }
                        else
                        {
                            historyItem.Color = Windows.UI.Color.FromArgb(255, (byte)redPos, (byte)greenPos, (byte)bluePos);
                            // Adds the increment when the channel rises and subtracts it when it
                            // falls, clamped to the range 0 to 255.
                            redPos = redStart < redEnd ? redPos + redInc > 255 ? 255 : redPos + redInc : redPos - redInc < 0 ? 0 : redPos - redInc;
                            greenPos = greenStart < greenEnd ? greenPos + greenInc > 255 ? 255 : greenPos + greenInc : greenPos - greenInc < 0 ? 0 : greenPos - greenInc;
                            bluePos = blueStart < blueEnd ? bluePos + blueInc > 255 ? 255 : bluePos + blueInc : bluePos - blueInc < 0 ? 0 : bluePos - blueInc;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Empties every collection, writes the empty history to the browsing history file, and
        /// notifies listeners.
        /// </summary>
        public void ClearHistory()
        {
            if (HistoryItems.Items != null)
            {
                HistoryItems.Items.Clear();
            }
            AllItems.Clear();
            // The day and month views are emptied and their date fields zeroed before the lookups
            // are cleared, so any view still holding these objects no longer shows their entries.
            foreach (var item in MonthLookup.Values)
            {
                foreach (var day in item.DailyItems)
                {
                    day.Items.Clear();
                    day.Year = day.Month = day.Day = 0;
                }
                item.Month = 0;
            }
            DayLookup.Clear();
            MonthLookup.Clear();
            MonthlyItems.Clear();
            TopHistory = null;
            // Unlike Save, which skips an empty history, this write stores the cleared list.
            SerializeReaderWriter.Write<HistoryItems>(HistoryItems, HistoryLoader.BrowsingHistoryFileName, true, true);
            // The null sender and item mark a full clear for listeners, instead of a single
            // changed entry.
            HistoryCollectionChanged(null, null);
            RaisePropertyChanged(() => MonthlyItems);
        }

        /// <summary>
        /// An empty history is never written, so callers that need an empty file go through
        /// ClearHistory.
        /// </summary>
        public void Save()
        {
            if (HistoryItems.Items.Count < 1)
            {
                return;
            }
            SerializeReaderWriter.Write<HistoryItems>(HistoryItems, HistoryLoader.BrowsingHistoryFileName, true, true);
        }

        /// <summary>
        /// Passes a query chosen elsewhere to HistorySelected, with the same empty-query check as
        /// the command.
        /// </summary>
        public void HomePageHistorySelected(string query)
        {
            CheckAndRaiseInput(query);
        }
        /// <summary>
        /// Rebuilds TopHistory from the first fourteen entries of MonthlyItems and recolors them
        /// along one gradient from start to end. The result is null when there is no history or no
        /// month.
        /// </summary>
        public void GetTopHistory()
        {
            if (TopHistory == null)
            {
                TopHistory = new List<HistoryItem>();
            }
            if (HistoryItems == null || HistoryItems.Items == null || MonthLookup == null || MonthLookup.Values.Count == 0)
            {
                TopHistory = null;
                return;
            }
            List<HistoryItem> topHistory = new List<HistoryItem>();
            int pos = 0;
            int maxLimit = 14;
            float redStart = 243, greenStart = 124, blueStart = 32, redEnd = 216, greenEnd = 52, blueEnd = 33;
            float redPos = redStart, greenPos = greenStart, bluePos = blueStart;
            // There are at most 13 steps, and a single entry uses one. For example, with 5 entries
            // the divisor is 4, so red falls by 6.75 and green by 18. With 20 entries the divisor
            // is 13, so red falls by 2.076923 and the fourteenth entry lands on 216.
            float redInc = (float)Math.Round((Math.Max(redStart, redEnd) - Math.Min(redStart, redEnd)) / Math.Min(maxLimit - 1, HistoryItems.Items.Count == 1 ? 1 : HistoryItems.Items.Count - 1), 6);
            float greenInc = (float)Math.Round((Math.Max(greenStart, greenEnd) - Math.Min(greenStart, greenEnd)) / Math.Min(maxLimit - 1, HistoryItems.Items.Count == 1 ? 1 : HistoryItems.Items.Count - 1), 6);
            float blueInc = (float)Math.Round((Math.Max(blueStart, blueEnd) - Math.Min(blueStart, blueEnd)) / Math.Min(maxLimit - 1, HistoryItems.Items.Count == 1 ? 1 : HistoryItems.Items.Count - 1), 6);
            foreach (var monthItem in MonthlyItems)
            {
                foreach (var day in monthItem.DailyItems)
                {
                    foreach (var item in day.Items)
                    {
                        // Stops after fourteen items. The walk follows MonthlyItems, which keeps
                        // the months newest first.
                        if (pos == maxLimit)
                        {
                            TopHistory = topHistory;
                            return;
                        }
                        ++pos;
                        // The color is set on the new HistoryItem built from each entry, not on
                        // the entry itself, so the month colors from generateGradient are left in
                        // place.
                        HistoryItem h = new HistoryItem(item);
                        h.Color = Windows.UI.Color.FromArgb(255, (byte)redPos, (byte)greenPos, (byte)bluePos);
                        redPos = redStart < redEnd ? redPos + redInc > 255 ? 255 : redPos + redInc : redPos - redInc < 0 ? 0 : redPos - redInc;
                        greenPos = greenStart < greenEnd ? greenPos + greenInc > 255 ? 255 : greenPos + greenInc : greenPos - greenInc < 0 ? 0 : greenPos - greenInc;
                        bluePos = blueStart < blueEnd ? bluePos + blueInc > 255 ? 255 : bluePos + blueInc : bluePos - blueInc < 0 ? 0 : bluePos - blueInc;
                        topHistory.Add(h);
                    }
                }
            }
            TopHistory = topHistory;
        }
    }
}
