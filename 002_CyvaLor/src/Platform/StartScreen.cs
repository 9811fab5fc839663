using System;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.StartScreen;
using CyvaLor.Core;
using CyvaLor.WebCore;

namespace CyvaLor.Platform
{
    /// <summary>
    /// Supports Pinning, Unpinning, and Checking Start Screen Tiles
    /// </summary>
    public static class StartScreen
    {
        #region TileId & Uri

        /// <summary>
        /// Hash a string
        /// </summary>
        /// <param name="input">The string (not input) to hash</param>
        /// <returns>A string hash of input</returns>
        private static string HashString(string input)
        {
            IBuffer buff = CryptographicBuffer.ConvertStringToBinary(input, BinaryStringEncoding.Utf8);
            // SHA-1 gives a fixed-length id whatever the length of the query text. That keeps any
            // query usable as a tile id.
            var alg = HashAlgorithmProvider.OpenAlgorithm(HashAlgorithmNames.Sha1);
            IBuffer hashed = alg.HashData(buff);
            // Hex of a 20-byte SHA-1 is 40 characters.
            return CryptographicBuffer.EncodeToHexString(hashed);
        }

        /// <summary>
        /// Writes a string hash of an input
        /// </summary>
        /// <param name="input">The string (not input) to hash</param>
        /// <returns>A hash of Input</returns>
        private static string _InputToTileId(string input)
        {
            // The prefix and the salt keep query ids apart from example-section ids, even when
            // both use the same text.
            return "WATI_" + HashString("WelviLia.Tile.Input." + input);
        }
        /// <summary>
        /// Writes a string hash of a section
        /// </summary>
        /// <param name="section">The string (not section) to hash</param>
        /// <returns>A hash of section</returns>
        private static string _ExamplesSectionToTileId(string section)
        {
            return "WATE_" + HashString("WelviLia.Tile.ExamplesSection." + section);
        }
        #endregion TileId & Uri

        #region Queries
        /// <summary>
        /// Checks to see if a specified input has been pinned already; always returns false
        /// on an error
        /// </summary>
        /// <param name="input">The input to check for</param>
        /// <returns>True if it is pinned, false otherwise</returns>
        public static bool IsQueryPinned(string input)
        {
            // A null input means nothing can be pinned, so this returns before the hash would
            // throw.
            if (input == null)
            {
                return false;
            }
            try
            {
                return SecondaryTile.Exists(_InputToTileId(input.Trim()));
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Checks to see if a specified sectionName has been pinned already; always returns false
        /// on an error
        /// </summary>
        /// <param name="title">The input to check for</param>
        /// <returns>True if it is pinned, false otherwise or on an error</returns>
        public static bool IsExampleSectionPinned(string title)
        {
            if (title == null)
            {
                return false;
            }
            try
            {
                return SecondaryTile.Exists(_ExamplesSectionToTileId(title.Trim()));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the secondary tile
        /// </summary>
        /// <param name="uri">The Uri the tile launches</param>
        /// <param name="tileId">The new tile ID for the Tile</param>
        /// <param name="title">The display name of the tile</param>
        /// <param name="background">The background color of the new tile</param>
        /// <returns>The new secondary tile, or null on an error</returns>
        private static SecondaryTile _CreateTile(System.Uri uri, string tileId /*hashed*/, string title, Color background)
        {
            //create arguments
            if (uri == null || tileId == null || title == null)
            {
                return null;
            }
            //To keep DRY, everything basically is called after SecondaryTile is created
            SecondaryTile toPin = new SecondaryTile(tileId,
                title, uri.AbsoluteUri, new Uri("ms-appx:///Assets/Logo.png"), TileSize.Default);
            // A constructor never returns null, so this branch cannot run.
            if (toPin == null)
            {
                return null;
            }
            toPin.RoamingEnabled = true;
            toPin.VisualElements.BackgroundColor = background;
            // The tile text colour follows the background: a black best-foreground means dark
            // text, and anything else means light text.
            RGBColor foreground = ColorUtilities.determineBestForegroundColor(
                new RGBColor(toPin.VisualElements.BackgroundColor));
            if (foreground.blue == 0 && foreground.red == 0 && foreground.green == 0)
            {
                //Black foreground: dark text
                toPin.VisualElements.ForegroundText = ForegroundText.Dark;
            }
            else
            {
                //Otherwise: light text
                toPin.VisualElements.ForegroundText = ForegroundText.Light;
            }
            //Set our logo
            toPin.VisualElements.ShowNameOnSquare150x150Logo =
            toPin.VisualElements.ShowNameOnSquare310x310Logo =
            toPin.VisualElements.ShowNameOnWide310x150Logo = true;
            toPin.VisualElements.Square150x150Logo = new System.Uri("ms-appx:///Assets/Logo.png");
            toPin.VisualElements.Square30x30Logo = new System.Uri("ms-appx:///Assets/SmallLogo.png");
            toPin.VisualElements.Square310x310Logo = new System.Uri("ms-appx:///Assets/LargeLogo.png");
            toPin.VisualElements.Square70x70Logo = new System.Uri("ms-appx:///Assets/Logo.png");
            toPin.VisualElements.Wide310x150Logo = new System.Uri("ms-appx:///Assets/WideLogo.png");
            return toPin;
        }

        /// <summary>
        /// Pins section if it is pinnable- i.e. if an equal tile is not already pinned- at position
        /// onto the start screen, giving the tile the background Color background
        /// </summary>
        /// <param name="section">The example section to pin</param>
        /// <param name="position">The position to show boxes at</param>
        /// <param name="placement">The placement of the box relative to position</param>
        /// <param name="background">The background color of the tile</param>
        /// <returns>True if the tile was pinned, false if it was not</returns>
        public static async Task<bool> PinExamplesSection(string section, Rect position, Placement placement, Color background)
        {
            try
            {
                // The text is trimmed before hashing so the id matches whatever
                // IsExampleSectionPinned computes for the same trimmed title. A null section
                // throws here and the method returns false.
                section = section.Trim();

                //Create the tile:
                string tileId = _ExamplesSectionToTileId(section);
                if (SecondaryTile.Exists(tileId))//Already pinned
                {
                    // Already pinned counts as success, so callers can treat true as "tile exists
                    // now".
                    return true;
                }

                SecondaryTile toPin = _CreateTile(WebUtility.BuildAppLink(WebUtility.AppLinkStyle.ExamplesSection, section),
                    tileId, section, background);
                // If _CreateTile returned null, this call throws and the catch turns it into
                // false.
                return await toPin.RequestCreateForSelectionAsync(position, placement);//Pops up a message box and returns its result
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Unpins section if it is pinned, showing any message boxes at position
        /// </summary>
        /// <param name="section">The example section to unpin</param>
        /// <param name="position">The position to show boxes at</param>
        /// <param name="placement">The placement of the box relative to position</param>
        /// <param name="background">The background color of the tile</param>
        /// <returns>True if the tile was unpinned, false if it was not</returns>
        public static async Task<bool> UnpinExamplesSection(string section, Rect position, Placement placement, Color background)
        {
            try
            {
                section = section.Trim();

                //Create the tile:
                string tileId = _ExamplesSectionToTileId(section);
                if (!SecondaryTile.Exists(tileId))//Not pinned
                {
                    // Not pinned counts as success, because the end state the caller asked for
                    // already holds.
                    return true;
                }

                // A tile object is built only to carry the id for the delete request; its visuals
                // do not matter here.
                SecondaryTile toUnpin = _CreateTile(WebUtility.BuildAppLink(WebUtility.AppLinkStyle.ExamplesSection, section),
                    tileId, section, background);
                return await toUnpin.RequestDeleteForSelectionAsync(position, placement);//Pops up a message box and returns its result
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Pins this query- input- to the start screen so that it is persistant
        /// and able to be accessed from the start menu when the application
        /// is closed. The tile gets the given background color
        /// </summary>
        /// <param name="input">The query to pin to the home screen</param>
        /// <param name="position">The position to show boxes at</param>
        /// <param name="placement">The placement of the box relative to position</param>
        /// <param name="background">The background color of the tile</param>
        /// <returns>True if the new tile was pinned, false otherwise</returns>
        public static async Task<bool> PinQuery(string input, Rect position, Placement placement, Color background)
        {
            try
            {
                // The text is trimmed so "abc" and " abc " map to the same tile id and link.
                input = input.Trim();

                //Create the tile:
                string tileId = _InputToTileId(input);

                if (SecondaryTile.Exists(tileId))//Already pinned
                {
                    return true;
                }
                SecondaryTile toPin = _CreateTile(WebUtility.BuildAppLink(WebUtility.AppLinkStyle.Input, input),
                    tileId, input, background);
                return await toPin.RequestCreateForSelectionAsync(position, placement);//Pops up a message box and returns its result
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Un-Pins this query- input- from the start screen so that it is no longer
        /// persistant and able to be accessed from the start menu when the application
        /// is closed.
        /// </summary>
        /// <param name="input">The query to unpin from the home screen</param>
        /// <param name="position">The position to show boxes at</param>
        /// <param name="placement">The placement of the box relative to position</param>
        /// <param name="background">The background color of the tile</param>
        /// <returns>True if the tile was unpinned, false otherwise</returns>
        public static async Task<bool> UnpinQuery(string input, Rect position, Placement placement, Color background)
        {
            try
            {
                input = input.Trim();

                //Create the tile:
                string tileId = _InputToTileId(input);

                if (!SecondaryTile.Exists(tileId))//Not pinned
                {
                    return true;
                }
                SecondaryTile toUnpin = _CreateTile(WebUtility.BuildAppLink(WebUtility.AppLinkStyle.Input, input),
                    tileId, input, background);
                return await toUnpin.RequestDeleteForSelectionAsync(position, placement);//Pops up a message box and returns its result
            }
            catch
            {
                return false;
            }
        }

        #endregion Queries
    }
}
