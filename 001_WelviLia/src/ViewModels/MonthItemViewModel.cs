/*
 * Month-level node grouping DayItemViewModel entries, labelled with an upper-cased month name and
 * the year; Day plays no part in the label.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using CyvaLor.History;
using CyvaLor.Core;

namespace WelviLia.ViewModels
{   
    public class MonthItemViewModel : DateItemViewModel
    {
        
        private ObservableCollection<DayItemViewModel> _dailyitems = new ObservableCollection<DayItemViewModel>();
        public ObservableCollection<DayItemViewModel> DailyItems
        {
            get
            {
                return this._dailyitems;
            }
            set
            {
                this.SetBackingFieldAndNotify(ref _dailyitems, value);
            }
        }

        protected override string FormDateString()
        {
            // Both Month and Year must be non-zero, otherwise the label is empty. GetMonthName
            // throws for a month outside 1 to 13, and ToUpper applies the current culture's casing
            // rules.
            if (Month != 0 && Year != 0)
            {
                return string.Format("{0} {1}", CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Month).ToUpper(), Year);
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
