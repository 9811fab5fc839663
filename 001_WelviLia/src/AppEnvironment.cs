using System;
using System.Collections.Generic;
using System.Windows.Input;
using CyvaLor.Core;
using CyvaLor.WebCore;
using WelviLia.Pages;
using Windows.ApplicationModel;
using Windows.ApplicationModel.DataTransfer;
using Windows.Graphics.Display;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace WelviLia
{
    /// <summary>
    /// The app's settings, credentials, links and page navigations, in one place for every page.
    /// </summary>
    public static class AppEnvironment
    {
        public const string SupportEmailAddress = "support@welvilia.com";

        private static IDictionary<string, object> Settings
        {
            get { return ApplicationData.Current.LocalSettings.Values; }
        }

        #region Credentials and server
        public static string GetApplicationId()
        {
            return Environment.GetEnvironmentVariable("WELVILIA_APPID") ?? "";
        }

        public static string GetApplicationSecret()
        {
            return Environment.GetEnvironmentVariable("WELVILIA_SECRET") ?? "";
        }
        #endregion

        #region Preferences
        /// <summary>
        /// Whether the extended keyboard shows above the system keyboard; saved when set.
        /// </summary>
        public static bool UseCustomKeyboard
        {
            get { return GetBool(SettingsConstants.UseCustomKeyboardKey, true); }
            set { Settings[SettingsConstants.UseCustomKeyboardKey] = value; }
        }

        public static bool FirstTimeKeyboard
        {
            get { return GetBool(SettingsConstants.FirstTimeKeyboardKey, true); }
            set { Settings[SettingsConstants.FirstTimeKeyboardKey] = value; }
        }

        public static bool FirstTimeFavorites
        {
            get { return GetBool(SettingsConstants.FirstTimeFavoritesKey, true); }
            set { Settings[SettingsConstants.FirstTimeFavoritesKey] = value; }
        }

        public static bool FirstTimeHistory
        {
            get { return GetBool(SettingsConstants.FirstTimeHistoryKey, true); }
            set { Settings[SettingsConstants.FirstTimeHistoryKey] = value; }
        }

        /// <summary>
        /// The result magnification chosen in the settings; saved by SaveDataToPreferences.
        /// </summary>
        public static double FontSize { get; set; } = 1.0;

        private static bool GetBool(string key, bool defaultValue)
        {
            return Settings.ContainsKey(key) ? Convert.ToBoolean(Settings[key]) : defaultValue;
        }

        /// <summary>
        /// Applies the saved preferences and the query server (WELVILIA_SERVER) at start-up.
        /// </summary>
        public static void LoadDataFromPreferences()
        {
            QueryBuilder builder = QueryBuilder.Instance;
            string server = Environment.GetEnvironmentVariable("WELVILIA_SERVER");
            if (!String.IsNullOrEmpty(server))
                builder.BaseUrl = server;

            builder.Units = Settings.ContainsKey(SettingsConstants.PreferencesUnitsKey) ? Settings[SettingsConstants.PreferencesUnitsKey] as string : null;
            if (Settings.ContainsKey(SettingsConstants.FontSizeKey))
            {
                FontSize = Convert.ToDouble(Settings[SettingsConstants.FontSizeKey]);
                builder.Magnification = FontSize;
            }

            SystemLog.Instance.Active = GetBool(SettingsConstants.LogDataKey, SystemLog.Instance.Active);
            SystemLog.Instance.SingleMode = GetBool(SettingsConstants.SingleLogModeKey, SystemLog.Instance.SingleMode);
        }

        public static void SaveDataToPreferences()
        {
            // Automatic units are kept as no value at all.
            if (QueryBuilder.Instance.Units == null)
                Settings.Remove(SettingsConstants.PreferencesUnitsKey);
            else
                Settings[SettingsConstants.PreferencesUnitsKey] = QueryBuilder.Instance.Units;
            Settings[SettingsConstants.FontSizeKey] = FontSize;
        }

        /// <summary>
        /// Makes the keyboard choice available to XAML as the app resource "UseCustomKeyboard".
        /// </summary>
        public static void SetCustomKeyboardBindableSetting()
        {
            Application.Current.Resources["UseCustomKeyboard"] = UseCustomKeyboard;
        }
        #endregion

        #region Display
        public static double GetScaleFactor()
        {
            return DisplayInformation.GetForCurrentView().RawPixelsPerViewPixel;
        }

        public static void UpdateQueryBuilderForScaleFactor()
        {
            QueryBuilder.Instance.ScaleFactor = GetScaleFactor();
        }
        #endregion

        #region Save files
        public static string GetMainPageSaveFileName()
        {
            return "mainpage.xml";
        }

        public static string GetQueryBuilderSaveFileName()
        {
            return "querybuilder.xml";
        }

        public static string GetQueryResultSaveFileName()
        {
            return "queryresult.xml";
        }

        public static string GetExamplesSaveFileName()
        {
            return "examples.xml";
        }
        #endregion

        #region App links
        /// <summary>
        /// Runs a welvilia: link: ?i= a query, ?e= an examples section, /random a random example.
        /// </summary>
        public static void HandleProtocolItem(Uri uri, ICommand queryCommand, ICommand examplesSectionCommand, ICommand randomQueryCommand)
        {
            if (uri.AbsolutePath == "/random")
            {
                if (randomQueryCommand.CanExecute(null))
                    randomQueryCommand.Execute(null);
                return;
            }

            Dictionary<string, string> parameters = WebUtility.ParseQueryParameters(uri);
            if (parameters.ContainsKey("i"))
                queryCommand.Execute(parameters["i"]);
            else if (parameters.ContainsKey("e"))
                examplesSectionCommand.Execute(parameters["e"]);
        }
        #endregion

        #region App information
        public static string GetAppTitle()
        {
            return "WelviLia";
        }

        public static string GetVersion()
        {
            PackageVersion version = Package.Current.Id.Version;
            return String.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
        }

        public static string GetAppUserAgent()
        {
            return GetAppTitle() + "/" + GetVersion();
        }
        #endregion

        #region Pages and external links
        private static void Navigate(Type page)
        {
            (Window.Current.Content as Frame).Navigate(page);
        }

        public static void ShowTips(bool displayFromStart)
        {
            Navigate(typeof(TipsPage));
        }

        public static void ShowAbout()
        {
            Navigate(typeof(AboutPage));
        }

        public static void ShowPreferences()
        {
            Navigate(typeof(SettingsPage));
        }

        public static void ShowFeedback()
        {
            Navigate(typeof(FeedbackPage));
        }

        public static void ShowDebugMenu()
        {
            Navigate(typeof(DebugPage));
        }

        public static void InitiateShare()
        {
            DataTransferManager.ShowShareUI();
        }

        public static void ShowTerms()
        {
            WebUtility.NavigateToExternalUrl("http://www.welvilia.com/termsofuse/");
        }

        public static void ShowPrivacyPolicy()
        {
            WebUtility.NavigateToExternalUrl("http://www.welvilia.com/privacy/");
        }

        public static void RateApplication()
        {
            WebUtility.NavigateToExternalUrl("ms-windows-store:reviewapp?appid=" + Package.Current.Id.Name);
        }

        public static void ShowOtherApps()
        {
            WebUtility.NavigateToExternalUrl("ms-windows-store:search?publisher=" + GetAppTitle());
        }
        #endregion
    }
}
