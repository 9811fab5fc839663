// Stand-in for Windows.System: the launcher prints the URI it is asked to open (nothing else is installed on this phone).
using System;
using Windows.Foundation;

namespace Windows.System
{
    public enum VirtualKey { None = 0, Back = 8, Tab = 9, Enter = 13, Escape = 27, Space = 32 }

    public sealed class LauncherOptions
    {
        public string PreferredApplicationDisplayName { get; set; }
        public string PreferredApplicationPackageFamilyName { get; set; }
    }

    public static class Launcher
    {
        public static IAsyncOperation<bool> LaunchUriAsync(Uri uri) => LaunchUriAsync(uri, null);

        public static IAsyncOperation<bool> LaunchUriAsync(Uri uri, LauncherOptions options)
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }
            Console.WriteLine("[launcher] " + uri.OriginalString);
            return AsyncInfo.FromResult(true);
        }
    }
}
