// Stand-in for the AndroidX core library (notification builder, permission requests) and for
// Google Play services' availability check, as the app calls them.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
    public static class NotificationCompat
    {
        public class Action : Notification.Action
        {
            public Action(int icon, string title, PendingIntent intent) : base(icon, title, intent)
            {
            }
        }

        public class Builder
        {
            private readonly Notification _notification = new Notification();
            private readonly List<Notification.Action> _actions = new List<Notification.Action>();

            public Builder(Context context, string channelId)
            {
                _notification.ChannelId = channelId;
            }

            /// <summary>
            /// This and the five setters below ignore their argument and return the builder, unlike
            /// AndroidX, which stores each setting in the built notification.
            /// </summary>
            public Builder SetOngoing(bool ongoing) => this;

            public Builder SetAutoCancel(bool autoCancel) => this;

            public Builder SetOnlyAlertOnce(bool onlyAlertOnce) => this;

            public Builder SetPriority(int priority) => this;

            public Builder SetVisibility(int visibility) => this;

            public Builder SetSmallIcon(int icon) => this;

            public Builder SetTimeoutAfter(long durationMs)
            {
                _notification.TimeoutAfter = durationMs;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                _notification.ContentIntent = intent;
                return this;
            }

            public Builder SetFullScreenIntent(PendingIntent intent, bool highPriority)
            {
                _notification.FullScreenIntent = intent;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                _notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _notification.Text = text;
                return this;
            }

            public Builder AddAction(Action action)
            {
                _actions.Add(action);
                return this;
            }

            public Notification Build()
            {
                _notification.Actions = _actions.ToArray();
                return _notification;
            }
        }
    }

    /// <summary>
    /// The user grants each permission asked for.
    /// </summary>
    public static class ActivityCompat
    {
        internal static readonly HashSet<string> Granted = new HashSet<string>();

        /// <summary>
        /// Grants each requested permission at once, without asking the user or calling the
        /// activity's OnRequestPermissionsResult, unlike Android.
        /// </summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            System.Console.WriteLine($"[permissions] granted {string.Join(", ", permissions)}");
            lock (Granted)
            {
                Granted.UnionWith(permissions);
            }
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission)
        {
            lock (App.ActivityCompat.Granted)
            {
                return App.ActivityCompat.Granted.Contains(permission) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;
            }
        }
    }
}

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
    }

    /// <summary>
    /// Play services are available on this device.
    /// </summary>
    public class GoogleApiAvailability
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        /// <summary>
        /// Always gives Success here; Google Play services checks the device.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context)
        {
            return ConnectionResult.Success;
        }
    }
}
