/*
 * Android implementation of IPlatformSpecificHelper. It keeps login, OTP, terms, messaging ID and
 * OAuth token values in the settings plugin under fixed string keys. Reads return a default when a
 * key is absent: an empty string, false, 0 or DateTime.MinValue. It also reports device facts (the
 * package version, connectivity, whether Xamarin.Forms is initialized, and a server pool chosen
 * from the local time zone) and starts Android intents to dial a number or reject a call. The call
 * placement and screen-state delegates are plain settable properties that stay null until other
 * code assigns them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.DataModel;
using Plugin.Connectivity;
using Plugin.Settings.Abstractions;
using Unity;
using Application = Android.App.Application;
using static DraneTro.Patient.Droid.Constants.CallIntents;

namespace DraneTro.Patient.Droid.Helpers
{
    public class PlatformSpecificHelper : IPlatformSpecificHelper
    {
        #region Member variables...

        /// <summary>
        /// These strings are the storage keys. Renaming one means values already saved under the
        /// old key are no longer found, and the getter returns its default.
        /// </summary>
        private const string LOGIN_ID = "LoginId";
        private const string IS_OTP_AUTHENTICATED = "IsOTPAuthenticated";
        private const string AUTHENTICATION_GUID = "AuthenticationGuid";
        private const string MESSAGING_ID = "MessagingId";
        private const string HAS_ACCEPTED_TERMS = "HasAcceptedTerms";
        private const string ACCESS_TOKEN = "AccessToken";
        private const string REFRESH_TOKEN = "RefreshToken";
        private const string ACCESS_TOKEN_EXPIRY_TIME = "AccessTokenExpiryTime";
        private const string ACCESS_TOKEN_CREATION_DATE = "AccessTokenCreationDate";
        /// <summary>
        /// Read once per process and shared by every instance.
        /// </summary>
        private static readonly Version _applicationVersion;

        #endregion

        #region Methods...

        static PlatformSpecificHelper()
        {
            // The static constructor runs before the type is first used. If GetVersion throws, the
            // type fails to initialize and every later use throws TypeInitializationException.
            _applicationVersion = GetVersion();
        }

        private static Version GetVersion()
        {
            var context = Application.Context;
            var manager = context.PackageManager;
            var info = manager.GetPackageInfo(context.PackageName, 0);

            return new Version($"{info.VersionName}.{info.VersionCode}");
        }

        #endregion

        #region IPlatformSpecificHelper implementation...

        /// <inheritdoc />
        public PlatformSpecificHelper(ILogger logger, IUnityContainer unityContainer, INavigationHelper navigationHelper)
        {
            _logger = logger;
            _unityContainer = unityContainer;
            _navigationHelper = navigationHelper;
        }

        /// <inheritdoc />
        public CallAction CallAction
            { get; set; }

        /// <inheritdoc />
        public void DeleteLoginDetails()
        {
            // Only the login ID and authentication GUID are cleared. The OTP flag, terms flag,
            // messaging ID and token values stay stored.
            AppSettings.Remove(LOGIN_ID, null);
            AppSettings.Remove(AUTHENTICATION_GUID, null);
        }

        /// <inheritdoc />
        public string LoginId
        {
            get => AppSettings.GetValueOrDefault(LOGIN_ID, string.Empty, null);
            set => AppSettings.AddOrUpdateValue(LOGIN_ID, value, null);
        }

        /// <inheritdoc />
        public string MessagingId
        {
            get => AppSettings.GetValueOrDefault(MESSAGING_ID, string.Empty, null);
            set => AppSettings.AddOrUpdateValue(MESSAGING_ID, value, null);
        }

        /// <inheritdoc />
        public string AuthenticationGuid
        {
            get => AppSettings.GetValueOrDefault(AUTHENTICATION_GUID, string.Empty, null);
            set => AppSettings.AddOrUpdateValue(AUTHENTICATION_GUID, value, null);
        }

        /// <inheritdoc />
        public bool IsOTPAuthenticated
        {
            get => AppSettings.GetValueOrDefault(IS_OTP_AUTHENTICATED, false, null);
            set => AppSettings.AddOrUpdateValue(IS_OTP_AUTHENTICATED, value, null);
        }

        /// <inheritdoc />
        public bool HasAgreedToTerms
        {
            get => AppSettings.GetValueOrDefault(HAS_ACCEPTED_TERMS, false, null);
            set => AppSettings.AddOrUpdateValue(HAS_ACCEPTED_TERMS, value, null);
        }

        /// <inheritdoc />
        public bool IsUIInitialized => Xamarin.Forms.Forms.IsInitialized;

        /// <inheritdoc />
        public Func<(string destination, string displayName, bool allowVideo), Task<ICall>> PlaceCall
            { get; set; }

        /// <inheritdoc />
        public Action<Screenstate> SetScreenStateFlags
            { get; set; }

        /// <inheritdoc />
        public Action<Screenstate> ClearScreenStateFlags
            { get; set; }

        /// <inheritdoc />
        public void InvokePhoneDialer(string phoneNumber)
        {
            // A null, empty or whitespace-only number does not open the dialer. It is only logged.
            if (!string.IsNullOrWhiteSpace(phoneNumber))
            {
                // ActionDial with a tel: URI opens the dialer with the number filled in; the user
                // still has to start the call.
                var uri = Android.Net.Uri.Parse($"tel:{phoneNumber}");
                var intent = new Intent(Intent.ActionDial, uri);
                // The application context has no task of its own to start the dialer in.
                intent.SetFlags(ActivityFlags.NewTask);

                Application.Context.StartActivity(intent);
            }
            else
            {
                _logger.LogMessage(LogLevel.Debug, Constants.MODULE_NAME, nameof(PlatformSpecificHelper), "Empty phone number.");
            }
        }

        /// <inheritdoc />
        public void AcceptCall(ICall call)
        {
            // The null-conditional keeps logging working when call is null. In that case the
            // notification is not cancelled.
            _logger.LogMessage(LogLevel.Debug, Constants.MODULE_NAME, nameof(PlatformSpecificHelper), $"Broadcasting call acceptance intent for call id {call?.Id}.");

            if (call != null)
            {
                var manager = (Android.App.NotificationManager)Application.Context.GetSystemService(Context.NotificationService);
                // Dismisses the notification posted under Keys.NotificationID.
                manager.Cancel(Keys.NotificationID);
            }
        }

        /// <inheritdoc />
        public void RejectCall(ICall call)
        {
            // call must not be null, since call.Id is read directly here and again below.
            _logger.LogMessage(LogLevel.Debug, Constants.MODULE_NAME, nameof(PlatformSpecificHelper), $"Broadcasting call rejection intent for call id {call.Id}.");

            var intent = new Intent(IncomingCallDeclineIntent);
            intent.SetFlags(ActivityFlags.NoUserAction | ActivityFlags.NewTask | ActivityFlags.ClearTask);
            // The explicit class makes the broadcast go straight to IncomingCallBroadcastReceiver.
            // The extras carry the call ID and repeat the decline action.
            intent.SetClass(Application.Context, typeof(Connectivity.IncomingCallBroadcastReceiver));
            intent.PutExtra("ConnectionGuid", call.Id);
            intent.PutExtra("CallIntents", IncomingCallDeclineIntent);
            // Android treats pending intents with the same request code and an equal intent as the
            // same one. A random request code keeps this one separate from earlier ones, and
            // OneShot lets it be sent only once.
            var pendingIntent = Android.App.PendingIntent.GetBroadcast(Application.Context, new Random().Next(), intent, Android.App.PendingIntentFlags.OneShot);
            pendingIntent.Send();
        }

        /// <inheritdoc />
        public bool GetIsHostReachable()
            => CrossConnectivity.Current.IsConnected;

        /// <inheritdoc />
        public string GetServerPool()
        {
            // The daylight name is used even outside daylight time. It is compared by exact,
            // case-sensitive string equality against the abbreviation lists below.
            var localTimezone = TimeZoneInfo.Local.DaylightName;

            var oregonTimeZones = new List<string>() { "MST", "MDT", "PST", "PDT", "AKST", "AKDT", "HST", "HAST", "HADT", "SST", "SDT", "CHST" };
            var iowaTimeZones = new List<string>() { "CST", "CDT" };

            // For example, "PDT" gives gcp-us-or and "CST" gives gcp-us-ia. Any other value,
            // including a full time-zone name, falls through to gcp-us-va.
            if (oregonTimeZones.Contains(localTimezone))
                return "gcp-us-or";
            else if (iowaTimeZones.Contains(localTimezone))
                return "gcp-us-ia";
            else
                return "gcp-us-va";
        }

        /// <inheritdoc />
        public Version ApplicationVersion => _applicationVersion;

        /// <inheritdoc />
        public string GetAccessToken() => AppSettings.GetValueOrDefault(ACCESS_TOKEN, string.Empty, null);

        /// <inheritdoc />
        public string GetRefreshToken() => AppSettings.GetValueOrDefault(REFRESH_TOKEN, string.Empty, null);

        /// <inheritdoc />
        public int GetAccessTokenExpiryTime() => AppSettings.GetValueOrDefault(ACCESS_TOKEN_EXPIRY_TIME, 0, null);

        /// <inheritdoc />
        public DateTime GetAccessTokenCreationDate() => AppSettings.GetValueOrDefault(ACCESS_TOKEN_CREATION_DATE, DateTime.MinValue, null);

        /// <inheritdoc />
        public void StoreAccessToken(string accessToken) => AppSettings.AddOrUpdateValue(ACCESS_TOKEN, accessToken, null);

        /// <inheritdoc />
        public void StoreRefreshToken(string refreshToken) => AppSettings.AddOrUpdateValue(REFRESH_TOKEN, refreshToken, null);

        /// <inheritdoc />
        public void StoreAccessTokenExpiryTime(int accessTokenExpiryTime) => AppSettings.AddOrUpdateValue(ACCESS_TOKEN_EXPIRY_TIME, accessTokenExpiryTime, null);

        /// <inheritdoc />
        public void StoreAccessTokenCreationDate(DateTime accessTokenCreationDate) => AppSettings.AddOrUpdateValue(ACCESS_TOKEN_CREATION_DATE, accessTokenCreationDate, null);

        #endregion

        #region Member variables...

        private readonly ILogger _logger;
        private readonly IUnityContainer _unityContainer;
        private readonly INavigationHelper _navigationHelper;

        #endregion

        #region Properties...

        /// <summary>
        /// Evaluated on every access, so all instances read and write the same settings store.
        /// </summary>
        private static ISettings AppSettings => Plugin.Settings.CrossSettings.Current;

        #endregion
    }
}
