/*
 * Collects fixed values shared across the app: a table mapping environment names to query endpoint
 * URLs, a list of some of those names, the endpoint picked by default, numeric timeouts and
 * limits, and string keys for stored settings. Only WelviLiaServer depends on another member,
 * reading the table during type initialization.
 */
using System.Collections.Generic;

namespace CyvaLor.Core
{
    public static class SettingsConstants
    {
        /// <summary>
        /// Keys compare case-sensitively with the default comparer, so a lookup such as
        /// WelviLiaServers["production"] would throw KeyNotFoundException rather than match.
        /// </summary>
        public static Dictionary<string, string> WelviLiaServers = new Dictionary<string, string>()
        {
            { "Production", "https://api.welvilia.com/v2/query" },
            { "Development", "https://devel.answers.example/api/v2/query" },
            { "Preview", "https://preview.answers.example/api/v2/query" },
            { "Test", "https://www.test.answers.example/api/v2/query" },
            { "Current", "https://www.current.answers.example/api/v2/query" }
            };

        /// <summary>
        /// Every name here is also a key of WelviLiaServers.
        /// </summary>
        public static List<string> WriKeys = new List<string>()
        { "Development", "Test", "Current" };

        /// <summary>
        /// Static fields initialize in textual order, so this must stay below WelviLiaServers.
        /// Moved above it, the dictionary would still be null and type initialization would fail.
        /// </summary>
        public static string WelviLiaServer = WelviLiaServers["Production"];

        /// <summary>
        /// As const members, these values are copied into each calling assembly at compile time, so
        /// an edit only reaches callers that are rebuilt.
        /// </summary>
        public const float DefaultAsyncTimeout = 0.25f;
        public const float DefaultScanTimeout = 0.5f;
        public const float DefaultFormatTimeout = 2.5f;
        public const float SynchronousScanTimeout = 6f;
        public const float DefaultParseTimeout = 5f;
        public const float DefaultRecalculateDuration = 5f;
        public const float DefaultPodTimeout = 9f;

        /// <summary>
        /// Integer limits and sizes; unlike the static fields above, they cannot be reassigned at
        /// run time.
        /// </summary>
        public const int GeneralizationRequestAttemptLimit = 5;

        public const int DefaultWindowsPodWidth = 540;
        public const int DefaultWindowsPhonePodWidth = 332;
        public const int MaxUrlLength = 2000;
        public const int MaxQueryAgeInMinutes = 30;

        public const float ComputeTimeoutScale = 3f;

        public const string DebugInputString = "com.welvilia.debug";

        public const string DefaultStartPageKey = "DefaultStartPage";
        public const string FirstTimeFavoritesKey = "FirstTimeFavorites";
        public const string FirstTimeHistoryKey = "FirstTimeHistory";
        public const string FirstTimeKeyboardKey = "FirstTimeKeyboard";
        public const string FontSizeKey = "FontSize";
        public const string PreferencesUnitsKey = "PreferencesUnits";
        public const string UseCustomKeyboardKey = "UseCustomKeyboard";
        public const string LogDataKey = "LogData";
        public const string SingleLogModeKey = "SingleLogMode";
    }
}
