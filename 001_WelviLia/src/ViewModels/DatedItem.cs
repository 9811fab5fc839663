/*
 * A HistoryItem with a fixed, fully opaque display colour and an extra date string; both
 * constructors set the colour.
 */
using CyvaLor.History;
using Windows.UI;

namespace WelviLia.ViewModels
{
    public class DatedItem : HistoryItem
    {
        public string date
        {
            get;
            set;
        }

        public DatedItem()
        {
            this.Color = Color.FromArgb(255, 243, 124, 32);
        }

        /// <summary>
        /// Copies only DateTime, IsSelected and Query from the source, so date stays null.
        /// </summary>
        public DatedItem(HistoryItem copyhist)
        {
            this.Color = Color.FromArgb(255, 243, 124, 32);
            this.DateTime = copyhist.DateTime;
            this.IsSelected = copyhist.IsSelected;
            this.Query = copyhist.Query;
        }
    }
}
