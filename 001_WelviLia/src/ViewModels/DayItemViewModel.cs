/*
 * Day-level node holding the history entries for one day, labelled with month name, day and year.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using CyvaLor.History;
using CyvaLor.Core;

namespace WelviLia.ViewModels
{
    public class DayItemViewModel : DateItemViewModel
    {
        private ObservableCollection<HistoryItem> _items = new ObservableCollection<HistoryItem>();
        public ObservableCollection<HistoryItem> Items
        {
            get
            {
                return this._items;
            }
            set
            {
                this.SetBackingFieldAndNotify(ref _items, value);
            }
        }

        protected override string FormDateString()
        {
            // If any part is zero the label is empty. With Month 3, Day 5 and Year 12 it becomes
            // the current culture's name for month 3 followed by " 5, 12".
            if(Year != 0 && Month != 0 && Day != 0)
            {
                return string.Format("{0} {1}, {2}", CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Month), Day, Year);
            }
            else
            {
                return string.Empty;
            }
        }

    }
}
