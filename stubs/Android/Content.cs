// Stand-in for Mono.Android's Android.Content: contexts and their system services, intents,
// broadcast receivers, and the package information read from the app's manifest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.App;
using Android.OS;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";
        public const string PowerService = "power";
        public const string TelecomService = "telecom";
        public const string KeyguardService = "keyguard";

        /// <summary>
        /// One instance of each system service for the whole device.
        /// </summary>
        private static readonly Dictionary<string, object> SystemServices = new Dictionary<string, object>
        {
            { NotificationService, new NotificationManager() },
            { PowerService, new PowerManager() },
            { TelecomService, new Telecom.TelecomManager() },
            { KeyguardService, new KeyguardManager() }
        };

        public Context ApplicationContext => Application.Context;

        public string PackageName => PM.PackageManager.Manifest.Root.Attribute("package").Value;

        public PM.PackageManager PackageManager { get; } = new PM.PackageManager();

        public object GetSystemService(string name)
        {
            return SystemServices[name];
        }

        /// <summary>
        /// An intent naming an activity class starts it; any other is only printed, as there is
        /// no other app here to handle it.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            if (intent.Component != null)
            {
                Emulator.StartActivity(intent);
            }
            else
            {
                Console.WriteLine($"[activity] {intent.Action} {intent.Data}");
            }
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        NoUserAction = 0x40000,
        BroughtToFront = 0x400000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTask = 0x8000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionDial = "android.intent.action.DIAL";

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Net.Uri uri) : this(action)
        {
            Data = uri;
        }

        public string Action { get; set; }

        public Net.Uri Data { get; set; }

        public ActivityFlags Flags { get; private set; }

        /// <summary>
        /// Null until an extra is put.
        /// </summary>
        public Bundle Extras { get; private set; }

        /// <summary>
        /// The class the intent is addressed to.
        /// </summary>
        internal Type Component { get; set; }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent SetClass(Context packageContext, Type type)
        {
            Component = type;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            (Extras ?? (Extras = new Bundle())).PutString(name, value);
            return this;
        }

        public string GetStringExtra(string name)
        {
            return Extras?.GetString(name);
        }

        /// <summary>
        /// A copy of this intent with what it lacks taken from the fill-in intent; extras of the
        /// fill-in are added under the names this intent does not use.
        /// </summary>
        internal Intent FillIn(Intent fillIn)
        {
            var filled = new Intent(Action ?? fillIn?.Action, Data ?? fillIn?.Data) { Flags = Flags, Component = Component };
            if (Extras != null || fillIn?.Extras != null)
            {
                filled.Extras = new Bundle();
                filled.Extras.PutAll(fillIn?.Extras);
                filled.Extras.PutAll(Extras);
            }
            return filled;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Exported { get; set; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        public string PackageName { get; }

        public string ClassName { get; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    public enum LaunchMode
    {
        SingleInstance = 3
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    public class PackageInfo
    {
        public string VersionName { get; internal set; }

        public int VersionCode { get; internal set; }
    }

    /// <summary>
    /// Answers from the app's AndroidManifest.xml, which the build puts beside the app.
    /// </summary>
    public class PackageManager
    {
        private static readonly XNamespace AndroidNamespace = "http://schemas.android.com/apk/res/android";

        internal static XDocument Manifest { get; } = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml"));

        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            return new PackageInfo
            {
                VersionName = Manifest.Root.Attribute(AndroidNamespace + "versionName").Value,
                VersionCode = int.Parse(Manifest.Root.Attribute(AndroidNamespace + "versionCode").Value)
            };
        }
    }
}
