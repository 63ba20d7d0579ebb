// Stand-in for the Android system that hosts the app: its main thread, starting activities and
// services, delivering intents, pushes and the back button. Nothing here is the app's own code;
// the launcher and the tests drive the app through it, as the device and its user would.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Firebase.Messaging;

namespace Android
{
    public static class Emulator
    {
        private static readonly Dictionary<Type, Activity> RunningActivities = new Dictionary<Type, Activity>();

        /// <summary>
        /// The installed app: the assembly its activities, services and receivers are found in.
        /// </summary>
        private static Assembly _app;

        /// <summary>
        /// The main thread's looper; activities, receivers and the UI run on it.
        /// </summary>
        internal static MainLooper MainThread { get; } = new MainLooper();

        /// <summary>
        /// Installs the app and opens it the way the launcher icon does: the activity marked
        /// MainLauncher is created with a launcher intent and taken through OnCreate, OnStart and
        /// OnResume. An instance already open is closed first.
        /// </summary>
        public static Activity Launch(Assembly app)
        {
            _app = app;
            var launcherType = AppTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var intent = new Intent(Intent.ActionMain);
            intent.Component = launcherType;
            return RunOnMainThread(() =>
            {
                if (RunningActivities.TryGetValue(launcherType, out var running))
                {
                    running.Close();
                    RunningActivities.Remove(launcherType);
                }
                return Create(intent);
            });
        }

        public static void RunOnMainThread(Action action)
        {
            MainThread.Send(state => action(), null);
        }

        public static T RunOnMainThread<T>(Func<T> function)
        {
            T result = default(T);
            MainThread.Send(state => result = function(), null);
            return result;
        }

        /// <summary>
        /// A push message arrives: the messaging service the app declares receives it on a
        /// worker thread.
        /// </summary>
        public static Task DeliverPush(IDictionary<string, string> data)
        {
            var service = (FirebaseMessagingService)CreateService("com.google.firebase.MESSAGING_EVENT");
            return Task.Run(() => service.OnMessageReceived(new RemoteMessage(data)));
        }

        /// <summary>
        /// The push service gives the device a new token and tells the app's instance id service.
        /// </summary>
        public static Task RefreshPushToken()
        {
            Firebase.Iid.FirebaseInstanceId.Instance.Token = Guid.NewGuid().ToString("N");
            var service = (Firebase.Iid.FirebaseInstanceIdService)CreateService("com.google.firebase.INSTANCE_ID_EVENT");
            return Task.Run(() => service.OnTokenRefresh());
        }

        /// <summary>
        /// The user presses the device's back button in the open activity.
        /// </summary>
        public static void PressBack()
        {
            RunOnMainThread(() => RunningActivities.Values.Single().OnBackPressed());
        }

        /// <summary>
        /// An activity intent: the running instance of its class gets it as a new intent,
        /// otherwise the activity is started with it.
        /// </summary>
        internal static void StartActivity(Intent intent)
        {
            MainThread.Post(state =>
            {
                if (RunningActivities.TryGetValue(intent.Component, out var running))
                {
                    running.NewIntent(intent);
                }
                else
                {
                    Create(intent);
                }
            }, null);
        }

        internal static void SendBroadcast(Intent intent)
        {
            MainThread.Post(state => ((BroadcastReceiver)Activator.CreateInstance(intent.Component, true)).OnReceive(Application.Context, intent), null);
        }

        internal static void Finished(Activity activity)
        {
            RunningActivities.Remove(activity.GetType());
        }

        /// <summary>
        /// A service of the app, found by the class name it declares or by its intent filter.
        /// </summary>
        internal static App.Service CreateService(string nameOrAction)
        {
            var type = AppTypes().First(t => typeof(App.Service).IsAssignableFrom(t)
                && (t.GetCustomAttribute<ServiceAttribute>()?.Name == nameOrAction
                    || t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(nameOrAction))));
            var service = (App.Service)Activator.CreateInstance(type, true);
            service.OnCreate();
            return service;
        }

        private static Activity Create(Intent intent)
        {
            var activity = (Activity)Activator.CreateInstance(intent.Component, true);
            activity.Intent = intent;
            RunningActivities[intent.Component] = activity;
            activity.Open();
            return activity;
        }

        private static IEnumerable<Type> AppTypes()
        {
            return _app.GetTypes();
        }
    }

    /// <summary>
    /// The main thread: one thread running posted work in order. A failure in posted work is
    /// printed and the thread goes on.
    /// </summary>
    internal sealed class MainLooper : SynchronizationContext
    {
        private readonly BlockingCollection<Tuple<SendOrPostCallback, object>> _queue = new BlockingCollection<Tuple<SendOrPostCallback, object>>();
        private readonly Thread _thread;

        public MainLooper()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public bool IsCurrentThread => Thread.CurrentThread == _thread;

        public override void Post(SendOrPostCallback d, object state)
        {
            _queue.Add(Tuple.Create(d, state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrentThread)
            {
                d(state);
                return;
            }

            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(s =>
                {
                    try
                    {
                        d(s);
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                }, state);
                done.Wait();
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        private void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var work in _queue.GetConsumingEnumerable())
            {
                try
                {
                    work.Item1(work.Item2);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine($"[main thread] {e}");
                }
            }
        }
    }
}
