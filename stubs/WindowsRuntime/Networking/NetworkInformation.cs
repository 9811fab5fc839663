// Stand-in for Windows.Networking.Connectivity: the phone is online unless $WINRT_NETWORK is "off" at start or the shell's `network off` says otherwise.
using System;
using System.Collections.Generic;
using Windows.Foundation;

namespace Windows.Networking.Connectivity
{
    public enum NetworkConnectivityLevel { None = 0, ConstrainedInternetAccess = 2, InternetAccess = 3 }

    public delegate void NetworkStatusChangedEventHandler(object sender);

    public sealed class ConnectionProfile
    {
        internal ConnectionProfile() { }
        public NetworkConnectivityLevel GetNetworkConnectivityLevel() =>
            NetworkInformation.IsConnected ? NetworkConnectivityLevel.InternetAccess : NetworkConnectivityLevel.None;
    }

    public sealed class ConnectionProfileFilter
    {
        public bool IsConnected { get; set; }
    }

    public static class NetworkInformation
    {
        private static readonly ConnectionProfile Profile = new ConnectionProfile();

        internal static bool IsConnected { get; private set; } = Environment.GetEnvironmentVariable("WINRT_NETWORK") != "off";

        public static event NetworkStatusChangedEventHandler NetworkStatusChanged;

        public static ConnectionProfile GetInternetConnectionProfile() => IsConnected ? Profile : null;

        /// <summary>
        /// Only the filter's IsConnected is read, and the one shared profile is all that can be
        /// listed, unlike Windows, which lists every matching profile.
        /// </summary>
        public static IAsyncOperation<IReadOnlyList<ConnectionProfile>> FindConnectionProfilesAsync(ConnectionProfileFilter pProfileFilter) =>
            AsyncInfo.FromResult<IReadOnlyList<ConnectionProfile>>(IsConnected || !pProfileFilter.IsConnected ? new[] { Profile } : new ConnectionProfile[0]);

        internal static void SetConnected(bool connected)
        {
            IsConnected = connected;
            NetworkStatusChanged?.Invoke(null);
        }
    }
}
