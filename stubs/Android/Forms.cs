// Stand-in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android): Forms.Init
// gives Forms its platform services on the emulator's main thread, and the activity base class
// loads the app and does a renderer's part: the page that leaves the screen gets Disappearing,
// the page that reaches it Appearing, and alerts are printed and answered with their accept
// button, as a user pressing it would.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        private static readonly object AlertSubscriber = new object();

        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            if (IsInitialized)
            {
                return;
            }

            Device.PlatformServices = new PlatformServices();
            // Always the phone idiom, whereas Forms on Android reports Tablet when the screen's
            // smallest width is 600dp or more.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            MessagingCenter.Subscribe<Page, AlertArguments>(AlertSubscriber, Page.AlertSignalName, (page, alert) =>
            {
                var chosen = alert.Accept ?? alert.Cancel;
                Console.WriteLine($"[alert] {alert.Title}: {alert.Message} [{alert.Accept}] [{alert.Cancel}] -> {chosen}");
                // Forms on Android shows a dialog and waits for a tap. Here the result is set on a
                // later main-thread turn: true only when the alert has an accept button, so an
                // alert with only a cancel button gives false.
                Android.Emulator.MainThread.Post(state => alert.SetResult(alert.Accept != null), null);
            });
            IsInitialized = true;
        }

        private class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                return new ResourceDictionary();
            }
        }

        private class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => !Android.Emulator.MainThread.IsCurrentThread;

            /// <summary>
            /// Always Light, while Forms on Android reads light or dark from the device's UI mode.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action)
            {
                Android.Emulator.MainThread.Post(state => action(), null);
            }

            public Ticker CreateTicker()
            {
                return new MainThreadTicker();
            }

            public Assembly[] GetAssemblies()
            {
                return AppDomain.CurrentDomain.GetAssemblies();
            }

            public string GetHash(string input)
            {
                using (var md5 = MD5.Create())
                {
                    return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
                }
            }

            public string GetMD5Hash(string input)
            {
                return GetHash(input);
            }

            /// <summary>
            /// Android's named text sizes, in scaled pixels.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro:
                        return 10;
                    case NamedSize.Small:
                    case NamedSize.Caption:
                        return 12;
                    case NamedSize.Medium:
                    case NamedSize.Body:
                    case NamedSize.Subtitle:
                        return 16;
                    case NamedSize.Large:
                        return 22;
                    case NamedSize.Title:
                        return 24;
                    default:
                        return 14;
                }
            }

            public Color GetNamedColor(string name)
            {
                return Color.Default;
            }

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                // The cancellation token is not passed to the request, so cancelling does not stop
                // the download, unlike Forms on Android.
                return new HttpClient().GetStreamAsync(uri);
            }

            public IIsolatedStorageFile GetUserStoreForApplication()
            {
                // Forms on Android returns the app's isolated storage here, so any use of that
                // store fails in this stub.
                throw new NotSupportedException("There is no isolated storage on the emulator.");
            }

            public void OpenUriAction(Uri uri)
            {
                // Only printed; Forms on Android starts an activity to view the URI.
                Console.WriteLine($"[uri] {uri}");
            }

            public void QuitApplication()
            {
                Console.WriteLine("[app] quit");
            }

            /// <summary>
            /// Nothing is drawn, so native views take no room.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            {
                // Forms on Android measures the view's native control instead.
                return new SizeRequest(new Size(0, 0));
            }

            /// <summary>
            /// Repeats the callback on the main thread while it returns true.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(state => Android.Emulator.MainThread.Post(s =>
                {
                    if (!callback())
                    {
                        timer.Dispose();
                    }
                }, null), null, interval, interval);
            }
        }

        /// <summary>
        /// Animation frames about sixty times a second, on the main thread.
        /// </summary>
        private class MainThreadTicker : Ticker
        {
            private Timer _timer;

            protected override void EnableTimer()
            {
                _timer = new Timer(state => Android.Emulator.MainThread.Post(s => SendSignals(), null), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                _timer?.Dispose();
                _timer = null;
            }
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        private Application _application;
        private bool _started;
        private bool _paused;

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        public override void OnBackPressed()
        {
            if (_application?.MainPage?.SendBackButtonPressed() != true)
            {
                base.OnBackPressed();
            }
        }

        protected void LoadApplication(Application application)
        {
            _application = application;
            Screen.Show(application);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (!_started)
            {
                _started = true;
                _application?.SendStart();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_paused)
            {
                _paused = false;
                _application?.SendResume();
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            _paused = true;
            _application?.SendSleep();
        }
    }

    /// <summary>
    /// Follows the app's main page and its navigation stack, and sends the appearing and
    /// disappearing that a renderer sends when a page reaches or leaves the screen.
    /// </summary>
    internal static class Screen
    {
        private static Application _application;
        private static NavigationPage _navigationPage;

        public static void Show(Application application)
        {
            if (_application != null)
            {
                _application.PropertyChanging -= OnApplicationChanging;
                _application.PropertyChanged -= OnApplicationChanged;
                Follow(null);
            }

            _application = application;
            application.PropertyChanging += OnApplicationChanging;
            application.PropertyChanged += OnApplicationChanged;
            Follow(application.MainPage);
            Appear(application.MainPage);
        }

        private static void OnApplicationChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
            {
                _application.MainPage?.SendDisappearing();
            }
        }

        private static void OnApplicationChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
            {
                Follow(_application.MainPage);
                Appear(_application.MainPage);
            }
        }

        /// <summary>
        /// A page on the screen has a platform: what it asked for before (an alert) goes ahead,
        /// and it gets Appearing, which a navigation page passes on to its current page.
        /// </summary>
        private static void Appear(Page page)
        {
            if (page != null)
            {
                page.IsPlatformEnabled = true;
                if (page is NavigationPage navigationPage && navigationPage.CurrentPage != null)
                {
                    navigationPage.CurrentPage.IsPlatformEnabled = true;
                }
                page.SendAppearing();
            }
        }

        private static void Follow(Page mainPage)
        {
            if (_navigationPage != null)
            {
                _navigationPage.Pushed -= OnPushed;
                _navigationPage.Popped -= OnPopped;
                _navigationPage.PoppedToRoot -= OnPoppedToRoot;
            }

            _navigationPage = mainPage as NavigationPage;
            if (_navigationPage != null)
            {
                _navigationPage.Pushed += OnPushed;
                _navigationPage.Popped += OnPopped;
                _navigationPage.PoppedToRoot += OnPoppedToRoot;
            }
        }

        private static void OnPushed(object sender, NavigationEventArgs e)
        {
            var stack = _navigationPage.Navigation.NavigationStack;
            if (stack.Count > 1)
            {
                stack[stack.Count - 2].SendDisappearing();
            }
            Appear(e.Page);
        }

        private static void OnPopped(object sender, NavigationEventArgs e)
        {
            e.Page.SendDisappearing();
            Appear(_navigationPage.CurrentPage);
        }

        private static void OnPoppedToRoot(object sender, NavigationEventArgs e)
        {
            ((PoppedToRootEventArgs)e).PoppedPages.LastOrDefault()?.SendDisappearing();
            Appear(_navigationPage.CurrentPage);
        }
    }
}
