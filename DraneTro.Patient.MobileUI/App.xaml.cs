/*
 * Builds the app's start-up state from the Unity container: it fills the current device record
 * from the platform helper and sets patient authorization when an authentication id is present. It
 * then picks the first page from the call action the platform reports, going straight to the
 * in-progress call view for an answered or ringing call and otherwise to the terms, login or home
 * screen. On iOS, sleep pushes an overlay popup and resume pops it, with IsOverlayVisible shared
 * between the two handlers.
 */
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using DraneTro.Common.MobileUI.Helpers;
using DraneTro.Patient.MobileUI.Helpers;
using DraneTro.Patient.MobileUI.Views;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading;
using Unity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Device = DraneTro.Common.DataModel.Models.Device;

namespace DraneTro.Patient.MobileUI
{
    public partial class App : Application
    {
        /// <summary>
        /// Set true when OnSleep pushes the overlay and false when OnResume pops it, so a second
        /// sleep does not stack another overlay.
        /// </summary>
        bool IsOverlayVisible = false;
        private readonly IPlatformSpecificHelper _platformSpecificController;
        private readonly IVidyoController _vidyoController;
        private readonly IUnityContainer _unityContainer;
        private readonly INavigationHelper _navigationHelper;
        private readonly IDialogService _dialogService;
        private readonly ILogger _logger;
        public static Xamarin.Forms.Page currentPage{ get; set; }
        public bool IsDebug { get; set; }
        public EventHandler OnResumeHandler;
        public EventHandler OnSleepHandler;
        public App(IUnityContainer unityContainer)
        {
            InitializeComponent();
            _unityContainer = unityContainer;
            // Registered before the other resolves, so the App itself can be resolved from the
            // container from here on.
            unityContainer.RegisterInstance(this);
            IsDebug = unityContainer.Resolve<bool>("IsDebugMode");
            _platformSpecificController = unityContainer.Resolve<IPlatformSpecificHelper>();
            _vidyoController = unityContainer.Resolve<IVidyoController>();
            _dialogService = unityContainer.Resolve<IDialogService>();
            _logger = unityContainer.Resolve<ILogger>();
            IServiceCall serviceCall = unityContainer.Resolve<IServiceCall>();
            Device currentDevice = unityContainer.Resolve<Device>(Keys.CurrentDevice);

            // The device's identity and version are taken from the platform helper, overwriting
            // whatever the resolved record held.
            currentDevice.Id = _platformSpecificController.LoginId;
            currentDevice.AuthenticationId = _platformSpecificController.AuthenticationGuid;
            currentDevice.ApplicationVersion = _platformSpecificController.ApplicationVersion;

            // Authorization is set only when an authentication id exists, so a fresh install makes
            // unauthenticated service calls until login.
            if (!string.IsNullOrWhiteSpace(currentDevice.AuthenticationId))
            {
                serviceCall.SetPatientAuthorization(currentDevice.Id, currentDevice.AuthenticationId);
            }

            _navigationHelper = _unityContainer.Resolve<INavigationHelper>();
            // Captures the synchronization context current while the App is being constructed, so
            // later code can resolve it from the container.
            unityContainer.RegisterInstance(SynchronizationContext.Current);
            _logger.LogMessage(LogLevel.Debug, Helpers.Constants.MODULE_NAME, "App", "Current Device:\n" + JsonConvert.SerializeObject(currentDevice, Formatting.Indented));
            NavigateToViewUsingApplicationState(_platformSpecificController.CallAction, currentDevice, _platformSpecificController.IsOTPAuthenticated);
        }

        /// <summary>
        /// Maps the launch call action to a first page; callers other than the constructor would
        /// replace MainPage only in the fallback branches.
        /// </summary>
        private void NavigateToViewUsingApplicationState(CallAction callAction, Device currentDevice, bool IsOTPAuthenticated)
        {
            switch (callAction)
            {
                case CallAction.Answer_Incoming:
                    // The "Accept" string is passed as the navigation parameter, unlike the ring
                    // branch, which passes a call id.
                    _unityContainer.Resolve<INavigationHelper>().NavigateTo(NavigationView.InProgressCall, "Accept");
                    break;
                case CallAction.Ring:
                    ICallManager callManager = _unityContainer.Resolve<ICallManager>();
                    // Marks the app awake before navigating; callManager.CurrentCall must already
                    // be set here or reading its Id throws.
                    Common.Business.Helpers.Constants.IsApplicationAwake = true;
                    _unityContainer.Resolve<INavigationHelper>().NavigateTo<string>(NavigationView.InProgressCall, callManager.CurrentCall.Id);
                    break;
                case CallAction.Ended:
                case CallAction.MissedUnknown:
                case CallAction.MissedIgnored:
                case CallAction.MissedTimeout:
                case CallAction.Disconnect_Ongoing:
                    // For ended, missed or disconnected calls an existing page is kept, and the
                    // default screen is built only when no page exists yet.
                    if (MainPage == null)
                    {
                        NavigateToDefaultScreen(currentDevice, IsOTPAuthenticated);
                    }
                    break;
                default:
                    NavigateToDefaultScreen(currentDevice, IsOTPAuthenticated);
                    break;
            }
        }

        /// <summary>
        /// Checks run in a fixed order: terms first, then login, then home, so an unaccepted terms
        /// flag wins even for a logged-in device.
        /// </summary>
        private void NavigateToDefaultScreen(Device currentDevice, bool IsOTPAuthenticated)
        {
            if (_platformSpecificController.HasAgreedToTerms == false)
            {
                TermsView termsView = _unityContainer.Resolve<TermsView>();
                MainPage = new NavigationPage(termsView)
                {
                    BarBackgroundColor = (Color)Current.Resources["AccentColor"],
                    BarTextColor = (Color)Current.Resources["WhiteTextColor"]
                };
            }
            else if (string.IsNullOrWhiteSpace(currentDevice.Id) || (!string.IsNullOrWhiteSpace(currentDevice.Id) && !IsOTPAuthenticated))
            {
                // Reached when the device id is blank or OTP authentication is missing; for
                // example, terms agreed, Id "abc" and IsOTPAuthenticated false lead here.
                PatientLoginView patientLoginView = _unityContainer.Resolve<PatientLoginView>();
                MainPage = new NavigationPage(patientLoginView)
                {
                    BarBackgroundColor = (Color)Current.Resources["AccentColor"],
                    BarTextColor = (Color)Current.Resources["WhiteTextColor"]
                };
                // The root view model is notified directly with no parameter, while the home
                // branch below passes the current device.
                patientLoginView.ViewModel.OnNavigatedTo();
            }
            else
            {
                PatientHomeView patientHomeView = _unityContainer.Resolve<PatientHomeView>();
                MainPage = new NavigationPage(patientHomeView)
                {
                    BarBackgroundColor = (Color)Current.Resources["AccentColor"],
                    BarTextColor = (Color)Current.Resources["WhiteTextColor"]
                };
                (patientHomeView.ViewModel as INavigationAware<Device>).OnNavigatedTo(currentDevice);
            }
        }

        protected override void OnStart()
        {
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
            {
                Common.Business.Helpers.Constants.IsApplicationAwake = true;
            }
            _vidyoController.SetupConnector();
            // The resolved view is discarded, so the only effect is creating the in-progress call
            // view at start.
            _unityContainer.Resolve<IView<string>>(NavigationView.InProgressCall.ToString());
            base.OnStart();
        }

        protected override async void OnSleep()
        {
            _logger.LogMessage(LogLevel.Debug, Helpers.Constants.MODULE_NAME, "App", "OnSleep");
            base.OnSleep();
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
            {
                OnSleepHandler?.Invoke(null, new EventArgs());
                // Skipped when a call has been answered, so the overlay never covers an active
                // call.
                if (!IsOverlayVisible && !Common.Business.Helpers.Constants.IS_CALL_ANSWERED)
                {
                    IsOverlayVisible = true;
                    // Pushed without animation; awaited inside an async void override, so OnSleep
                    // returns to its caller before the push finishes.
                    await PopupNavigation.Instance.PushAsync(new OverlayView(), false);
                }
            }
        }

        protected override async void OnResume()
        {
            base.OnResume();
            _logger.LogMessage(LogLevel.Debug, Helpers.Constants.MODULE_NAME, "App", "OnResume");
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
            {
                OnResumeHandler?.Invoke(null, new EventArgs());
                // Only pop when this class pushed the overlay and the popup stack is non-empty.
                // Otherwise some other popup on top would be removed. A call answered while
                // asleep doesn't keep the overlay over it.
                if (PopupNavigation.Instance.PopupStack.Count > 0 && IsOverlayVisible)
                {
                    IsOverlayVisible = false;
                    await PopupNavigation.Instance.PopAsync();
                }
            }
        }
    }
}
