// Stand-in for Windows.UI.StartScreen: secondary tiles are recorded in the app-data folder and announced on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Popups;

namespace Windows.UI.StartScreen
{
    public enum ForegroundText { Dark = 0, Light = 1 }
    public enum TileSize { Default = 0 }

    public sealed class SecondaryTileVisualElements
    {
        internal SecondaryTileVisualElements() { }
        public Color BackgroundColor { get; set; }
        public ForegroundText ForegroundText { get; set; }
        public bool ShowNameOnSquare150x150Logo { get; set; }
        public bool ShowNameOnSquare310x310Logo { get; set; }
        public bool ShowNameOnWide310x150Logo { get; set; }
        public Uri Square150x150Logo { get; set; }
        public Uri Square30x30Logo { get; set; }
        public Uri Square310x310Logo { get; set; }
        public Uri Square70x70Logo { get; set; }
        public Uri Wide310x150Logo { get; set; }
    }

    public sealed class SecondaryTile
    {
        public SecondaryTile(string tileId, string displayName, string arguments, Uri square150x150Logo, TileSize desiredSize)
        {
            TileId = tileId; DisplayName = displayName; Arguments = arguments;
            VisualElements.Square150x150Logo = square150x150Logo;
        }

        public string TileId { get; set; }
        public string DisplayName { get; set; }
        public string Arguments { get; set; }
        public bool RoamingEnabled { get; set; }
        public SecondaryTileVisualElements VisualElements { get; } = new SecondaryTileVisualElements();

        /// <summary>The pinned tiles: one line each, "id TAB arguments TAB name".</summary>
        private static string TilesFile => Path.Combine(Windows.Phone.PhoneShell.ShellFolder, "tiles.txt");

        private static List<string[]> Read() =>
            File.Exists(TilesFile) ? File.ReadAllLines(TilesFile).Select(l => l.Split('\t')).Where(p => p.Length == 3).ToList() : new List<string[]>();

        private static void Write(IEnumerable<string[]> tiles)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(TilesFile));
            File.WriteAllLines(TilesFile, tiles.Select(t => string.Join("\t", t)));
        }

        private static string Clean(string s) => (s ?? "").Replace('\t', ' ').Replace('\n', ' ').Replace('\r', ' ');

        public static bool Exists(string tileId) => Read().Any(t => t[0] == tileId);

        /// <summary>
        /// Pins at once and always yields true, whereas in Windows the user is asked to confirm and
        /// may decline, which gives false.
        /// </summary>
        public IAsyncOperation<bool> RequestCreateAsync()
        {
            var tiles = Read().Where(t => t[0] != TileId).ToList();
            tiles.Add(new[] { Clean(TileId), Clean(Arguments), Clean(DisplayName) });
            Write(tiles);
            Console.WriteLine("[tile] pinned \"" + DisplayName + "\" arguments: " + Arguments);
            return AsyncInfo.FromResult(true);
        }

        /// <summary>
        /// The selection rectangle and placement are ignored here; in Windows they position the
        /// confirmation prompt.
        /// </summary>
        public IAsyncOperation<bool> RequestCreateForSelectionAsync(Rect selection, Placement preferredPlacement) => RequestCreateAsync();

        public IAsyncOperation<bool> RequestDeleteAsync()
        {
            var tiles = Read();
            bool found = tiles.RemoveAll(t => t[0] == TileId) > 0;
            Write(tiles);
            if (found) Console.WriteLine("[tile] unpinned \"" + DisplayName + "\"");
            return AsyncInfo.FromResult(found);
        }

        public IAsyncOperation<bool> RequestDeleteForSelectionAsync(Rect selection, Placement preferredPlacement) => RequestDeleteAsync();
    }
}
