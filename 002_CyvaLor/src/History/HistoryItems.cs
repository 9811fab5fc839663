using System.Collections.Generic;
using System.Xml.Serialization;

namespace CyvaLor.History
{
    /// <summary>
    /// The saved form of a history or favorites list.
    /// </summary>
    [XmlRoot("history")]
    public class HistoryItems
    {
        [XmlElement("item")]
        public List<HistoryItem> Items { get; set; }

        public HistoryItems()
        {
            Items = new List<HistoryItem>();
        }

        public HistoryItems(List<HistoryItem> items)
        {
            Items = items;
        }
    }
}
