// Stand-in for the Xamarin.Essentials package (its published netstandard build is a reference
// assembly that throws outside a device): the members the app calls, over the stand-in network flag.
using System;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    public enum DeviceIdiom
    {
        Unknown,
        Phone,
        Tablet,
        Desktop,
        TV,
        Watch
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => Network.IsConnected ? NetworkAccess.Internet : NetworkAccess.None;
    }

    public static class DeviceInfo
    {
        public static string Manufacturer => "unknown";

        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
    }

    public static class Platform
    {
        public static void Init(object activity, object bundle)
        {
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Opens no dialer: prints the number and keeps it in <see cref="LastOpenedNumber"/>.
    /// </summary>
    public static class PhoneDialer
    {
        public static string LastOpenedNumber { get; private set; }

        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                throw new ArgumentNullException(nameof(number));
            }

            LastOpenedNumber = number;
            Console.WriteLine($"[dialer] {number}");
        }
    }

    /// <summary>
    /// The network state both connectivity stand-ins read, as an emulator's network toggle would
    /// set it. It starts connected.
    /// </summary>
    public static class Network
    {
        public static bool IsConnected { get; set; } = true;
    }
}
