// Stand-in for the smaller parts of Mono.Android the app calls: bundles, build version, wake
// locks, window flags, URIs, toasts, media settings, status bar entries and permission names.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void PutString(string key, string value) => _values[key] = value;

        public void PutBoolean(string key, bool value) => _values[key] = value;

        public void PutInt(string key, int value) => _values[key] = value;

        public void PutParcelable(string key, Java.Lang.Object value) => _values[key] = value;

        public string GetString(string key) => Get<string>(key);

        public int GetInt(string key) => Get<int>(key);

        public Java.Lang.Object GetParcelable(string key) => Get<Java.Lang.Object>(key);

        internal void PutAll(Bundle bundle)
        {
            if (bundle != null)
            {
                foreach (var value in bundle._values)
                {
                    _values[value.Key] = value.Value;
                }
            }
        }

        private T Get<T>(string key)
        {
            return _values.TryGetValue(key, out var value) && value is T typed ? typed : default(T);
        }
    }

    public enum BuildVersionCodes
    {
        O = 26,
        Q = 29
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at Q (29), where a device gives its running version, so a check for O (26) or
            /// later always passes here.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }

    [Flags]
    public enum WakeLockFlags
    {
        ScreenBright = 0xa,
        AcquireCausesWakeup = 0x10000000
    }

    public class PowerManager
    {
        /// <summary>
        /// Level, flags and tag are ignored: nothing wakes the screen, as ScreenBright or
        /// AcquireCausesWakeup would on a device.
        /// </summary>
        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag)
        {
            return new WakeLock();
        }

        /// <summary>
        /// Held from Acquire to Release, or until the timeout given to Acquire runs out.
        /// </summary>
        public class WakeLock
        {
            private Timer _timeout;

            public bool IsHeld { get; private set; }

            public void Acquire()
            {
                IsHeld = true;
            }

            public void Acquire(long timeout)
            {
                IsHeld = true;
                _timeout = new Timer(state => Release(), null, timeout, Timeout.Infinite);
            }

            /// <summary>
            /// One Release clears the lock however often Acquire ran, unlike Android's wake lock,
            /// which counts acquires by default.
            /// </summary>
            public void Release()
            {
                IsHeld = false;
                _timeout?.Dispose();
                _timeout = null;
            }
        }
    }
}

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        Secure = 0x2000
    }

    public class Window
    {
        public WindowManagerFlags Flags { get; private set; }

        public void AddFlags(WindowManagerFlags flags)
        {
            Flags |= flags;
        }

        public void ClearFlags(WindowManagerFlags flags)
        {
            Flags &= ~flags;
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _uriString;

        private Uri(string uriString)
        {
            _uriString = uriString;
        }

        /// <summary>
        /// What follows the scheme, e.g. "123@DraneTro" in "sip:123@DraneTro".
        /// </summary>
        public string SchemeSpecificPart => _uriString.Substring(_uriString.IndexOf(':') + 1);

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString() => _uriString;
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0
    }

    /// <summary>
    /// Prints its text when shown and keeps the text of the last toast shown.
    /// </summary>
    public class Toast
    {
        private readonly string _text;

        private Toast(string text)
        {
            _text = text;
        }

        public static string LastShownText { get; private set; }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(text);
        }

        public void Show()
        {
            LastShownText = _text;
            Console.WriteLine($"[toast] {_text}");
        }
    }
}

namespace Android.Media
{
    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2
    }

    public enum AudioFlags
    {
        None = 0,
        AudibilityEnforced = 1
    }

    public enum AudioUsageKind
    {
        NotificationRingtone = 6,
        NotificationCommunicationRequest = 7
    }

    public enum AudioContentType
    {
        Music = 2
    }

    public enum Stream
    {
        Ring = 2
    }

    public static class RingtoneManager
    {
        public static Net.Uri GetActualDefaultRingtoneUri(Context context, RingtoneType type)
        {
            // A fixed settings URI for each type, not the sound chosen on a device.
            return Net.Uri.Parse($"content://settings/system/{(type == RingtoneType.Ringtone ? "ringtone" : "notification_sound")}");
        }
    }

    public class AudioAttributes
    {
        public class Builder
        {
            public Builder SetFlags(AudioFlags flags) => this;

            public Builder SetUsage(AudioUsageKind usage) => this;

            public Builder SetContentType(AudioContentType contentType) => this;

            public Builder SetLegacyStreamType(Stream streamType) => this;

            /// <summary>
            /// The setters ignore their arguments, so the built attributes carry nothing that was
            /// set.
            /// </summary>
            public AudioAttributes Build() => new AudioAttributes();
        }
    }
}

namespace Android.Service.Notification
{
    public class StatusBarNotification
    {
        internal StatusBarNotification(int id, App.Notification notification)
        {
            Id = id;
            Notification = notification;
        }

        public int Id { get; }

        public App.Notification Notification { get; }
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
            public const string Camera = "android.permission.CAMERA";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
        }
    }
}
