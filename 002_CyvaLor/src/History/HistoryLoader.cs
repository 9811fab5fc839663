using System.Threading.Tasks;
using CyvaLor.Core;

namespace CyvaLor.History
{
    /// <summary>
    /// Reads the history and favorites files, which are kept in the roaming folder.
    /// </summary>
    public class HistoryLoader
    {
        public const string BrowsingHistoryFileName = "history.xml";
        public const string FavoritesPageFileName = "favorites.xml";

        private static HistoryLoader _instance;
        public static HistoryLoader Instance
        {
            get { return _instance ?? (_instance = new HistoryLoader()); }
        }

        /// <summary>
        /// Null when the file is missing or unreadable.
        /// </summary>
        public Task<HistoryItems> loadHistory(string fileName)
        {
            return SerializeReaderWriter.Read<HistoryItems>(fileName, true);
        }
    }
}
