// Stand-in for the Plugin.Connectivity package: reports the stand-in network flag.
using Xamarin.Essentials;

namespace Plugin.Connectivity.Abstractions
{
    /// <summary>
    /// IsConnected mirrors the settable Network.IsConnected flag, not a real network.
    /// </summary>
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static Abstractions.IConnectivity Current { get; } = new NetworkConnectivity();

        private class NetworkConnectivity : Abstractions.IConnectivity
        {
            public bool IsConnected => Network.IsConnected;
        }
    }
}
