/*
 * Shared key names and flags: a settings key, a notification ID, a caller display name and a
 * logging switch.
 */
namespace DraneTro.Common.Business.Constants
{
    public static class Keys
    {
        public const string CurrentDevice = "CurrentDevice";
        public static int NotificationID = 2;
        public const string IncomingCallerName = "Contoso Care";
        public static bool IsLogEnabled { get; set; }
    }
}
