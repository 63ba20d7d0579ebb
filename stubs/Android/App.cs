// Stand-in for Mono.Android's Android.App: activities, services and the application context,
// the manifest attributes, notifications and pending intents, as the app calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Content.PM.LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }

    public enum Result
    {
        Ok = -1
    }

    /// <summary>
    /// The application context, and the main thread's synchronization context.
    /// </summary>
    public class Application : Context
    {
        public static Context Context { get; } = new Application();

        public static SynchronizationContext SynchronizationContext => Emulator.MainThread;
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; }

        public Views.Window Window { get; } = new Views.Window();

        public bool IsFinishing { get; private set; }

        /// <summary>
        /// The back button: an activity that does not handle it finishes.
        /// </summary>
        public virtual void OnBackPressed()
        {
            Finish();
        }

        public void Finish()
        {
            if (!IsFinishing)
            {
                IsFinishing = true;
                Emulator.MainThread.Post(state =>
                {
                    Close();
                    Emulator.Finished(this);
                }, null);
            }
        }

        /// <summary>
        /// Empty here; Android's Activity does its own setup in OnCreate and throws
        /// SuperNotCalledException when an override leaves out the base call.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        internal void Open()
        {
            OnCreate(null);
            OnStart();
            OnResume();
        }

        internal void Close()
        {
            OnPause();
            OnStop();
        }

        internal void NewIntent(Intent intent)
        {
            OnNewIntent(intent);
        }
    }

    public class Service : Context
    {
        public virtual void OnCreate()
        {
        }
    }

    public enum NotificationImportance
    {
        Max = 5
    }

    public enum NotificationVisibility
    {
        Public = 1
    }

    public enum NotificationPriority
    {
        High = 1,
        Max = 2
    }

    [Flags]
    public enum NotificationFlags
    {
        NoClear = 0x20
    }

    public class NotificationChannel
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public string Description { get; set; }
        public int LightColor { get; set; }
        public NotificationImportance Importance { get; set; }
        public NotificationVisibility LockscreenVisibility { get; set; }
        public Net.Uri Sound { get; private set; }
        public long[] VibrationPattern { get; private set; }

        /// <summary>
        /// Keeps the sound but drops the audio attributes, which Android stores with the channel.
        /// </summary>
        public void SetSound(Net.Uri sound, Media.AudioAttributes audioAttributes)
        {
            Sound = sound;
        }

        public void SetVibrationPattern(long[] pattern)
        {
            VibrationPattern = pattern;
        }

        /// <summary>
        /// Empty here, as is EnableLights below; Android records both flags on the channel.
        /// </summary>
        public void EnableVibration(bool vibration)
        {
        }

        public void EnableLights(bool lights)
        {
        }
    }

    /// <summary>
    /// A built notification: what it shows and the intents behind its taps and buttons.
    /// </summary>
    public class Notification
    {
        public string ChannelId { get; internal set; }
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public PendingIntent FullScreenIntent { get; internal set; }
        public Action[] Actions { get; internal set; }
        public long TimeoutAfter { get; internal set; }
        public NotificationFlags Flags { get; set; }

        public class Action
        {
            /// <summary>
            /// The icon is dropped in this stub; Android keeps it with the action.
            /// </summary>
            public Action(int icon, string title, PendingIntent intent)
            {
                Title = title;
                ActionIntent = intent;
            }

            public string Title { get; }

            public PendingIntent ActionIntent { get; }
        }
    }

    /// <summary>
    /// Keeps the posted notifications by id. A notification with a timeout is taken down when
    /// it runs out, unless it was replaced or cancelled before.
    /// </summary>
    public class NotificationManager
    {
        private readonly Dictionary<int, Notification> _active = new Dictionary<int, Notification>();
        private readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (_channels)
            {
                _channels[channel.Id] = channel;
            }
        }

        /// <summary>
        /// Keeps the notification and prints it to the console instead of showing it in the status
        /// bar.
        /// </summary>
        public void Notify(int id, Notification notification)
        {
            lock (_active)
            {
                _active[id] = notification;
            }
            Console.WriteLine($"[notification {id}] {notification.Title}: {notification.Text} {string.Concat(notification.Actions.Select(a => $"[{a.Title}]"))}");
            if (notification.TimeoutAfter > 0)
            {
                Task.Delay(TimeSpan.FromMilliseconds(notification.TimeoutAfter)).ContinueWith(t =>
                {
                    lock (_active)
                    {
                        if (_active.TryGetValue(id, out var posted) && posted == notification)
                        {
                            _active.Remove(id);
                        }
                    }
                });
            }
        }

        public void Cancel(int id)
        {
            lock (_active)
            {
                _active.Remove(id);
            }
        }

        public global::Android.Service.Notification.StatusBarNotification[] GetActiveNotifications()
        {
            lock (_active)
            {
                return _active.Select(n => new global::Android.Service.Notification.StatusBarNotification(n.Key, n.Value)).ToArray();
            }
        }
    }

    public class KeyguardManager
    {
        public bool IsKeyguardLocked { get; set; }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000
    }

    /// <summary>
    /// An intent to be sent later: to an activity (the running one gets it as a new intent,
    /// otherwise it starts) or to a broadcast receiver. A fill-in intent adds what the intent
    /// lacks, and its extras under names the intent does not have.
    /// </summary>
    public class PendingIntent
    {
        private readonly Intent _intent;
        private readonly bool _isActivity;

        private PendingIntent(Intent intent, bool isActivity)
        {
            _intent = intent;
            _isActivity = isActivity;
        }

        /// <summary>
        /// The request code and flags are ignored here, unlike Android, which hands back the
        /// existing PendingIntent for an equal request code and intent and lets a OneShot one be
        /// sent only once.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(intent, true);
        }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(intent, false);
        }

        public void Send()
        {
            Send(null, Result.Ok, null);
        }

        public void Send(Context context, Result code, Intent intent)
        {
            var sent = _intent.FillIn(intent);
            if (_isActivity)
            {
                Emulator.StartActivity(sent);
            }
            else
            {
                Emulator.SendBroadcast(sent);
            }
        }
    }
}
