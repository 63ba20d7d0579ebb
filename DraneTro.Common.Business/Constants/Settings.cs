using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace DraneTro.Common.Business.Constants
{
    /// <summary>
    /// This is the Settings static class that can be used in your Core solution or in any
    /// /// of your client applications. All settings are laid out the same exact way with getters
    /// /// and setters.
    /// /// </summary>
    public static class Settings
    {
        private const string NameKey = "name_key";
        public static string RemoteNotificationID { get; set; }
        /// <summary>
        /// This is a plain static field and is not persisted. It is false again on every process
        /// start, unlike Name.
        /// </summary>
        public static bool IsProvider = false;
        private static readonly string NameDefault = string.Empty;
        private static ISettings AppSettings => CrossSettings.Current;

        /// <summary>
        /// Stored through Plugin.Settings under "name_key", so it survives restarts. The getter
        /// returns an empty string when nothing has been saved.
        /// </summary>
        public static string Name
        {
            get
            {
                return AppSettings.GetValueOrDefault(NameKey, NameDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(NameKey, value);
            }
        }
    }
}
