/*
 * Represents one query and the time it was made, as an observable object that XmlSerializer can
 * save and read back. Query and time are written out, while selection and color are XmlIgnore and
 * live only in memory. Items compare by time alone.
 */
using System;
using System.Xml.Serialization;
using CyvaLor.Core;
using Windows.UI;

namespace CyvaLor.History
{
    /// <summary>
    /// One query with the time it was made; history and favorites are lists of these.
    /// </summary>
    public class HistoryItem : ObservableObject, IComparable<HistoryItem>
    {
        private string _query;
        private DateTime _dateTime;
        private bool _isSelected;
        private Color _color;

        public string Query
        {
            get { return _query; }
            set { SetBackingFieldAndNotify(ref _query, value); }
        }

        public DateTime DateTime
        {
            get { return _dateTime; }
            set { SetBackingFieldAndNotify(ref _dateTime, value); }
        }

        [XmlIgnore]
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetBackingFieldAndNotify(ref _isSelected, value); }
        }

        [XmlIgnore]
        public Color Color
        {
            get { return _color; }
            set { SetBackingFieldAndNotify(ref _color, value); }
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild items when it reads
        /// a saved list.
        /// </summary>
        public HistoryItem()
        {
        }

        public HistoryItem(string query)
        {
            Query = query;
            // The time is stamped in UTC, so the saved value does not shift with the device's time
            // zone.
            DateTime = DateTime.UtcNow;
        }

        public HistoryItem(HistoryItem copy)
        {
            Query = copy.Query;
            DateTime = copy.DateTime;
            IsSelected = copy.IsSelected;
            Color = copy.Color;
        }

        /// <summary>
        /// Orders by time, giving exactly -1, 0 or 1.
        /// </summary>
        public int CompareTo(HistoryItem other)
        {
            // A null item counts as earlier, so it sorts before any real item.
            if (other == null)
                return 1;
            // For an item at 10:00 against one at 10:05, DateTime.CompareTo gives a negative
            // number, which Math.Sign turns into -1.
            return Math.Sign(DateTime.CompareTo(other.DateTime));
        }
    }
}
