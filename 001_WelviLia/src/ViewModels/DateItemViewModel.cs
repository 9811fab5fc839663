/*
 * Base view model for a calendar-based grouping. It stores year, month and day as plain integers
 * and leaves the text of DateString to each subclass, which builds it from those fields on every
 * read.
 */
using CyvaLor.Core;

namespace WelviLia.ViewModels
{
    public abstract class DateItemViewModel : ObservableObject
    {
        private int _year;
        private int _month;
        private int _day;

        /// <summary>
        /// Called on each DateString read with nothing cached, so the result always reflects the
        /// current Year, Month and Day.
        /// </summary>
        protected abstract string FormDateString();
        public string DateString
        {
            get
            {
                return this.FormDateString();
            }
        }

        public int Year
        {
            get
            {
                return this._year;
            }
            set
            {
                this.SetBackingFieldAndNotify(ref _year, value, () => DateString);
            }
        }

        public int Month
        {
            get
            {
                return this._month;
            }
            set
            {
                this.SetBackingFieldAndNotify(ref _month, value, () => DateString);
            }
        }

        public int Day
        {
            get
            {
                return this._day;
            }
            set
            {
                this.SetBackingFieldAndNotify(ref _day, value, () => DateString);
            }
        }
    }
}
