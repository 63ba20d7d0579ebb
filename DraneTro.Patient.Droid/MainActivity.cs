/*
 * Starts the Android app and ties the platform to the shared Forms code through one static Unity
 * container, which the static constructor fills with singletons and named views before any
 * instance exists. OnCreate initialises Forms and its plugins, creates the notification channels,
 * registers a self-managed telecom phone account, gives the platform helper delegates for placing
 * calls and changing window flags, reads call details from the launching intent, and loads the
 * Forms app. Call intents, arriving through OnNewIntent or found at OnStart from a call
 * notification still showing, are mapped to a CallAction and lead to the in-progress call view. A
 * static screen wake lock turns the screen on for incoming calls and is released in OnPause.
 * PlaceCall hands a sip URI to the telecom manager and then polls the call manager until the new
 * call appears.
 */
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.Service.Notification;
using Android.Views;
using AndroidX.Core.Content;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Controllers;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.Business.ViewModels;
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using DraneTro.Common.MobileUI.Helpers;
using DraneTro.Common.MobileUI.Views;
using DraneTro.Patient.Droid.Connectivity;
using DraneTro.Patient.Droid.Helpers;
using DraneTro.Patient.MobileUI.Helpers;
using DraneTro.Patient.MobileUI.InterfaceImplementation;
using DraneTro.Patient.MobileUI.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Unity;
using Unity.Lifetime;
using VidyoAPI;
namespace DraneTro.Patient.Droid
{
    /// <summary>
    /// SingleInstance launch mode sends later intents to the running activity through OnNewIntent
    /// instead of starting a new one. Handling orientation and screen size changes here keeps the
    /// activity from being recreated on rotation, and the screen is fixed to portrait.
    /// </summary>
    [Activity(Label = "Brightpath Care", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = (Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize), ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleInstance)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        /// <summary>
        /// One container for the whole process, shared by every activity instance and passed to the
        /// Forms app in OnCreate; the static constructor fills it before any instance constructor
        /// resolves from it.
        /// </summary>
        public static UnityContainer UnityContainer { get; } = new UnityContainer();

        public bool _isWakeLockAquired { get; set; }
        /// <summary>
        /// Guards LoadApplication in OnCreate so the Forms app is loaded at most once for this
        /// activity instance.
        /// </summary>
        public bool _isApplicationLoaded { get; set; }
        private readonly ILogger _logger;
        private readonly IPlatformSpecificHelper _platformSpecificHelper;
        private readonly IServiceCall _serviceCall;

        /// <summary>
        /// Static, so a wake lock created by one activity instance is reused by later ones;
        /// WakeScreenUp creates it when first needed and OnPause releases it.
        /// </summary>
        public static Android.OS.PowerManager.WakeLock _screenWakeLock { get; set; }
        
        /// <summary>
        /// The runtime runs this once, before the type is first used, so the instance constructor's
        /// Resolve calls always find these registrations.
        /// </summary>
        static MainActivity() 
        {
            RegisterServices();
            RegisterInstances();
        }

        /// <summary>
        /// Each interface resolves to one shared instance for the life of the container. Later code
        /// casts IVidyoController and IPlatformSpecificHelper back to VidyoController and
        /// PlatformSpecificHelper, and those casts rely on these mappings.
        /// </summary>
        private static void RegisterServices()
        {
            UnityContainer.RegisterSingleton<ILogger, Logger>();
            UnityContainer.RegisterSingleton<IVidyoController, VidyoController>();
            UnityContainer.RegisterSingleton<IPlatformSpecificHelper, PlatformSpecificHelper>();
            UnityContainer.RegisterSingleton<ICallManager, CallManager>();
            UnityContainer.RegisterSingleton<INavigationHelper, NavigationHelper>();
            UnityContainer.RegisterSingleton<IDialogService, DialogService>();
            UnityContainer.RegisterSingleton<IServiceCall, ServiceCall>();
            UnityContainer.RegisterSingleton<IZipFiling, ZipFiling>();
            UnityContainer.RegisterSingleton<IToastService, ToastService>();

        }

        private static void RegisterInstances()
        {
            // Views are registered under names taken from NavigationView values so they can be
            // resolved by name, and TransientLifetimeManager gives a new view on every resolve.
            UnityContainer.RegisterType<IView<Device>, PatientHomeView>(NavigationView.Appointments.ToString(), new TransientLifetimeManager());
            UnityContainer.RegisterType<IView<Device>, AppointmentDetailView>(NavigationView.AppointmentDetails.ToString(), new TransientLifetimeManager());
            UnityContainer.RegisterType<IView, PatientLoginView>(NavigationView.Login.ToString(), new TransientLifetimeManager());
            UnityContainer.RegisterType<IView, TermsView>(NavigationView.Terms.ToString(), new TransientLifetimeManager());
            UnityContainer.RegisterType<IView, PatientOtpVerificationView>(NavigationView.PatientOTP.ToString(), new TransientLifetimeManager());
            UnityContainer.RegisterType<IView<string>, InProgressCallPage>(NavigationView.InProgressCall.ToString());
            // A single InProgressCallViewModel is shared by every resolve, so its state lasts
            // across visits to the call page.
            UnityContainer.RegisterSingleton<InProgressCallViewModel>();
            // Registering the container as an instance lets the container itself be resolved as a
            // dependency.
            UnityContainer.RegisterInstance(UnityContainer, new ContainerControlledLifetimeManager());
            // The current Device is a singleton under the Keys.CurrentDevice name;
            // SetupPlatformSpecificController resolves this same instance and fills in its
            // messaging fields.
            UnityContainer.RegisterSingleton<Device>(Keys.CurrentDevice);

            // RegisterPhoneAccount and PlaceCall both resolve this one handle, so calls placed
            // later go through the account registered at startup; the component name points at the
            // connection service class in this app.
            UnityContainer.RegisterInstance(new Android.Telecom.PhoneAccountHandle(new ComponentName("org.dranetro.patient", "DraneTro.Patient.Droid.Connectivity.TelecomConnectionService"), "DraneTroCalls"));

            UnityContainer.RegisterInstance<bool>("IsDebugMode", false);

        }

        /// <summary>
        /// Resolving in the constructor works because the static constructor has already filled the
        /// container.
        /// </summary>
        public MainActivity()
        {
            _logger = UnityContainer.Resolve<ILogger>();
            _platformSpecificHelper = UnityContainer.Resolve<IPlatformSpecificHelper>();
            _serviceCall = UnityContainer.Resolve<IServiceCall>();
        }

        /// <summary>
        /// Because of the SingleInstance launch mode, intents from call notifications reach the
        /// running activity here; navigation is awaited first and the screen is woken afterwards.
        /// </summary>
        protected async override void OnNewIntent(Intent intent)
        {
            await NavigateToView(intent.Action);
            WakeScreenUp();
        }

        /// <summary>
        /// The order is needed: the tab and toolbar layouts are set before base.OnCreate,
        /// Forms.Init runs before the Forms plugins, and LoadApplication comes last, once the
        /// container, the helper delegates and the channels are ready.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                Xamarin.Forms.Platform.Android.FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
                Xamarin.Forms.Platform.Android.FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;
                base.OnCreate(savedInstanceState);

                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                System.Threading.Tasks.TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;

                Xamarin.Forms.Forms.Init(this, savedInstanceState);

                // The secure flag blocks screenshots and screen recording of this window.
                Window.AddFlags(Android.Views.WindowManagerFlags.Secure);
                ImageCircle.Forms.Plugin.Droid.ImageCircleRenderer.Init();
                Rg.Plugins.Popup.Popup.Init(this, savedInstanceState);

                UserDialogs.Init(this);
                // The video controller is given this activity as its current activity; the cast
                // works because the interface is registered to VidyoController.
                IVidyoController vidyoClient = UnityContainer.Resolve<IVidyoController>();
                ((VidyoController)vidyoClient).CurrentActivity = this;

                // On Android O and later a notification must name an existing channel, so the
                // channels are created before any call or message notification can be shown.
                CreateIncomingCallNotificationChannel();
                CreateMessageNotificationChannel();
                RegisterPhoneAccount();

                SetupPlatformSpecificController();
                RequestPermissionsIfNecessary();
                IsPlayServicesAvailable();
                // The UI thread's synchronization context goes into the container so other code
                // can resolve it and post work back to the main thread.
                UnityContainer.RegisterInstance(Application.SynchronizationContext);
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);

                if (!_isApplicationLoaded)
                {
                    LoadApplication(new MobileUI.App(MainActivity.UnityContainer));
                    _isApplicationLoaded = true;
                }
            }
            catch (Exception exception)
            {
                // Any startup failure is logged at fatal level and the activity finishes, rather
                // than staying open half-initialised.
                _logger.LogException(Common.Business.Constants.LogLevel.Fatal, Helpers.Constants.MODULE_NAME, nameof(MainActivity), exception);
                Finish();
            }

        }

        /// <summary>
        /// Looks for a notification still showing with Keys.NotificationID, and only if one is
        /// found and the call manager holds at least one call does it set the Ring action and open
        /// the call view. For example, opening the app from the launcher while an incoming-call
        /// notification is up leads straight to the call screen; with no such notification nothing
        /// happens.
        /// </summary>
        private async Task NavigateToViewUsingCallState()
        {
            ICallManager callManager = UnityContainer.Resolve<ICallManager>();

            NotificationManager notificationManager = GetSystemService(Context.NotificationService) as NotificationManager;
            var activeNotifications = notificationManager.GetActiveNotifications();

            var hasNotifications = activeNotifications.Any(x => x.Id == Keys.NotificationID);

            if (hasNotifications && callManager.Calls.Count > 0)
            {
                _platformSpecificHelper.CallAction = CallAction.Ring;
                await NavigateToView(Constants.CallIntents.IncomingCallRingingIntent);
            }

        }

        /// <summary>
        /// Logs a summary line, then the AggregateException itself, then each inner exception under
        /// a numbered heading counting from 1; with two inner exceptions the headings read "Inner
        /// exception 1" and "Inner exception 2".
        /// </summary>
        private static void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            ILogger logger = UnityContainer.Resolve<ILogger>();

            logger.LogMessage(Common.Business.Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(MainActivity), message: $"Unhandled exception in Task Scheduler.");
            if (logger != null)
                logger.LogException(Common.Business.Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(MainActivity), e.Exception);
            int i = 1;
            foreach (var exceptions in e.Exception.InnerExceptions)
            {
                logger.LogMessage(Common.Business.Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(MainActivity), message: $"Inner exception {i++}");
                if (logger != null)
                    logger.LogException(Common.Business.Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(MainActivity), exceptions);
            }
        }

        /// <summary>
        /// With IsTerminating true the message reads "Application is terminating.", and with false
        /// "Application is not terminating.". ExceptionObject is typed as object, so it is logged
        /// only when it is an Exception.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ILogger logger = UnityContainer.Resolve<ILogger>();

            logger.LogMessage(Common.Business.Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(MainActivity), message: "Unhandled exception at domain level. Application is " + (e.IsTerminating ? string.Empty : "not ") + "terminating.");

            Exception exception = e.ExceptionObject as Exception;
            if (exception != null)
                logger.LogException(Common.Business.Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(MainActivity), exception);
        }

        /// <summary>
        /// Runs only on API level 26 (Android O) and later. Each permission that is currently
        /// denied is collected, and all of them are requested in a single prompt with request code
        /// 0; when none are denied, no prompt is shown.
        /// </summary>
        private void RequestPermissionsIfNecessary()
        {
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.O)
                return;

            var permissions = new List<string>();

            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.RecordAudio) == Android.Content.PM.Permission.Denied)
                permissions.Add(Android.Manifest.Permission.RecordAudio);

            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) == Android.Content.PM.Permission.Denied)
                permissions.Add(Android.Manifest.Permission.Camera);

            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) == Android.Content.PM.Permission.Denied)
                permissions.Add(Android.Manifest.Permission.WriteExternalStorage);

            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadPhoneState) == Android.Content.PM.Permission.Denied)
                permissions.Add(Android.Manifest.Permission.ReadPhoneState);

            if (permissions.Count > 0)
                AndroidX.Core.App.ActivityCompat.RequestPermissions(this,
                                                                    permissions.ToArray(),
                                                                    requestCode: 0);
        }

        /// <summary>
        /// Translates an intent action string into a CallAction. Any other action, including null,
        /// falls to the default and gives None, for which NavigateToView does nothing.
        /// </summary>
        internal static CallAction GetCallActionFromIntentAction(string action)
        {
            switch (action)
            {
                case Constants.CallIntents.IncomingCallAnswerIntent:
                    return CallAction.Answer_Incoming;
                case Constants.CallIntents.IncomingCallDeclineIntent:
                    return CallAction.Decline_Incoming;
                case Constants.CallIntents.IncomingCallDisconnectIntent:
                    return CallAction.Disconnect_Ongoing;
                case Constants.CallIntents.IncomingCallPutOnHoldIntent:
                    return CallAction.Hold;
                case Constants.CallIntents.IncomingCallRemoveFromHoldIntent:
                    return CallAction.Unhold;
                case Constants.CallIntents.IncomingCallRingingIntent:
                    return CallAction.Ring;
                default:
                    return CallAction.None;
            }
        }

        /// <summary>
        /// A self-managed account means the app shows its own call screens instead of the system
        /// dialer. It supports video calling and the sip scheme, matching the sip URIs that
        /// PlaceCall builds.
        /// </summary>
        private void RegisterPhoneAccount()
        {
            var handle = UnityContainer.Resolve<Android.Telecom.PhoneAccountHandle>();

            Android.Telecom.PhoneAccount account = new Android.Telecom.PhoneAccount.Builder(handle, "DraneTro")
                            .SetCapabilities(Android.Telecom.PhoneAccountCapabilities.SupportsVideoCalling |
                             Android.Telecom.PhoneAccountCapabilities.SelfManaged |
                             Android.Telecom.PhoneAccountCapabilities.VideoCalling)
                            .AddSupportedUriScheme("sip")
                            .SetAddress(Android.Net.Uri.Parse("sip:DraneTro"))
                            .Build();

            var manager = (Android.Telecom.TelecomManager)GetSystemService(TelecomService);
            manager.RegisterPhoneAccount(account);
        }

        /// <summary>
        /// The three delegates let shared code place calls and change window flags through this
        /// activity without depending on Android types.
        /// </summary>
        private void SetupPlatformSpecificController()
        {
            PlatformSpecificHelper platformSpecificHelper = (PlatformSpecificHelper)UnityContainer.Resolve<IPlatformSpecificHelper>();
            Device device = UnityContainer.Resolve<Device>(Keys.CurrentDevice);
            ICallManager callManager = UnityContainer.Resolve<ICallManager>();

            platformSpecificHelper.PlaceCall = PlaceCall;
            platformSpecificHelper.SetScreenStateFlags = SetScreenStateFlags;
            platformSpecificHelper.ClearScreenStateFlags = ClearScreenStateFlags;

            #region Handle Current Call

            // Extras are set by call notification intents; ConnectionGuid is the key of the call
            // in callManager.Calls.
            if (Intent.Extras != null)
            {
                var connectionGuid = Intent.Extras.GetString("ConnectionGuid");

                // A connection guid marks the intent as call related, so the screen is woken.
                if (!string.IsNullOrEmpty(connectionGuid))
                {
                    WakeScreenUp();
                }

                if (Intent.GetStringExtra("CurrentCallDetails") != null)
                {
                    // This global flag records that a video call was answered from the
                    // notification, for shared code to read.
                    Common.Business.Helpers.Constants.IsVideoCallingFromNotificationAnswered = true;

                    var currentCallDetails = Intent.GetStringExtra("CurrentCallDetails");
                    Call currentCall = JsonConvert.DeserializeObject<Call>(currentCallDetails);
                    if (currentCall != null && callManager.Calls.ContainsKey(currentCall.Id))
                    {
                        currentCall.Id = connectionGuid;
                    }

                }

                // connectionGuid is null when the extra is absent, e.g. when a message
                // notification opens the app, and ContainsKey throws for a null key.
                if (connectionGuid != null && callManager.Calls.ContainsKey(connectionGuid))
                {
                    // For example, extras with ConnectionGuid "g1" and the action
                    // IncomingCallAnswerIntent make Calls["g1"] the current call and set
                    // CallAction to Answer_Incoming.
                    callManager.CurrentCall = callManager.Calls[connectionGuid];
                    platformSpecificHelper.CallAction = GetCallActionFromIntentAction(Intent.Action);
                }
            }

            #endregion

            // The Firebase token is stored on the device as its messaging id and also saved in
            // settings, and the platform is set to GoogleCloudMessaging.
            device.MessagingId = Firebase.Iid.FirebaseInstanceId.Instance.Token;
            Settings.RemoteNotificationID = Firebase.Iid.FirebaseInstanceId.Instance.Token;

            device.Platform = NotificationPlatform.GoogleCloudMessaging;
            device.IsProductionBuild = true;

            _logger.LogMessage(Common.Business.Constants.LogLevel.Information, Helpers.Constants.MODULE_NAME, nameof(MainActivity), $"Firebase Token ID: {device.MessagingId}");
        }

        /// <summary>
        /// Creates the lock on first use only, then acquires it again on every call.
        /// </summary>
        private void WakeScreenUp()
        {
            if (_screenWakeLock == null)
            {
                InitializeScreenWakeLock();
            }

            AcquireScreenWakeLock();

        }

        private void InitializeScreenWakeLock()
        {

            PowerManager powerManager = (PowerManager)GetSystemService(PowerService);
            // ScreenBright combined with AcquireCausesWakeup turns the screen on when the lock is
            // acquired, instead of only keeping an already lit screen on.
            _screenWakeLock = powerManager.NewWakeLock(WakeLockFlags.ScreenBright | WakeLockFlags.AcquireCausesWakeup, "My Tag");

        }

        /// <summary>
        /// A lock that is already held is released first, so each call leaves a single acquisition
        /// and the timeout starts again from this call.
        /// </summary>
        private void AcquireScreenWakeLock()
        {
            if (_screenWakeLock.IsHeld)
            {
                _screenWakeLock.Release();
            }

            // For a samsung Tabs time out to not work so acquiring without time out
            if (Xamarin.Essentials.DeviceInfo.Manufacturer.Equals("samsung") && Xamarin.Essentials.DeviceInfo.Idiom == Xamarin.Essentials.DeviceIdiom.Tablet)
            {
                _screenWakeLock.Acquire();
            }
            else
            {
                // A timed acquire is released by the system after 5000 ms, that is 5 seconds.
                _screenWakeLock.Acquire(5000);
            }
        }

        /// <summary>
        /// Play Services is checked again on every resume, and the activity finishes if it has
        /// become unavailable.
        /// </summary>
        protected override void OnResume()
        {
            try
            {
                base.OnResume();
                IsPlayServicesAvailable();
            }
            catch (Exception exception)
            {
                _logger.LogException(Common.Business.Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(MainActivity), exception);
            }
        }

        /// <summary>
        /// Answer_Incoming opens the call view with the parameter "Accept", Ring opens it with the
        /// current call's Id, and every other action leaves the current view as it is.
        /// </summary>
        private async Task NavigateToView(string action)
        {
            switch (GetCallActionFromIntentAction(action))
            {
                case CallAction.Answer_Incoming:

                    INavigationHelper navigationHelper = UnityContainer.Resolve<INavigationHelper>();
                    await navigationHelper.NavigateTo(NavigationView.InProgressCall, "Accept");
                    break;
                case CallAction.Ring:

                    ICallManager callManager = UnityContainer.Resolve<ICallManager>();
                    INavigationHelper navigationHelper2 = UnityContainer.Resolve<INavigationHelper>();
                    await navigationHelper2.NavigateTo(NavigationView.InProgressCall, callManager.CurrentCall.Id);
                    break;
            }
        }

        /// <summary>
        /// After the base start, the active notifications are checked so that a pending incoming
        /// call brings up the call view.
        /// </summary>
        protected override async void OnStart()
        {
            try
            {
                base.OnStart();
                await this.NavigateToViewUsingCallState();
            }
            catch (Exception exception)
            {
                _logger.LogException(Common.Business.Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(MainActivity), exception);
            }
        }

        /// <summary>
        /// Releasing on pause stops the screen from being kept bright while the activity is not in
        /// front.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            RemoveScreenLockIfAcquired();
        }

        private void RemoveScreenLockIfAcquired()
        {
            if (_screenWakeLock != null && _screenWakeLock.IsHeld)
            {
                _screenWakeLock.Release();
            }
        }

        /// <summary>
        /// Any result other than Success finishes the activity and returns false. Both callers here
        /// ignore the return value, so what takes effect is the Finish call.
        /// </summary>
        public bool IsPlayServicesAvailable()
        {
            int resultCode = Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != Android.Gms.Common.ConnectionResult.Success)
            {
                Finish();
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Only from Android O on. Call notifications get the highest importance, full content on
        /// the lock screen, and the default ringtone played on the ring stream.
        /// </summary>
        private void CreateIncomingCallNotificationChannel()
        {
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.O)
                return;

            var channel = new NotificationChannel(id: Constants.NotificationChannels.INCOMING_CALLS,
                                                  name: "Brightpath Care Calls",
                                                  importance: NotificationImportance.Max)
            {
                Description = "Incoming calls from Brightpath Care appear in this channel.",
                LightColor = 12,
                Importance = NotificationImportance.Max,
                LockscreenVisibility = NotificationVisibility.Public,
            };

            var ringtoneUri = RingtoneManager.GetActualDefaultRingtoneUri(this, RingtoneType.Ringtone);
            channel.SetSound(ringtoneUri, new AudioAttributes.Builder()
                                                .SetFlags(AudioFlags.None)
                                                .SetUsage(AudioUsageKind.NotificationRingtone)
                                                .SetContentType(AudioContentType.Music)
                                                .SetLegacyStreamType(Android.Media.Stream.Ring)
                                                .Build());

            // 120 entries of 500 ms make 60000 ms in total. Android reads the first entry as the
            // delay and then alternates vibrate and pause, so the pattern pulses 500 ms on and 500
            // ms off for about a minute.
            channel.SetVibrationPattern(Enumerable.Repeat(500L, 120).ToArray());
            channel.EnableVibration(true);
            channel.EnableLights(true);

            NotificationManager manager = (NotificationManager)GetSystemService(NotificationService);
            manager.CreateNotificationChannel(channel);
        }

        /// <summary>
        /// Built like the call channel but with the default notification sound and a
        /// communication-request usage; no vibration pattern or lights are set.
        /// </summary>
        private void CreateMessageNotificationChannel()
        {
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.O)
                return;

            var channel = new NotificationChannel(id: Constants.NotificationChannels.INCOMING_MESSAGES,
                                                  name: "Brightpath Care Messages",
                                                  importance: NotificationImportance.Max)
            {
                Description = "Incoming messages from Brightpath Care appear in this channel.",
                LightColor = 12,
                Importance = NotificationImportance.Max,
                LockscreenVisibility = NotificationVisibility.Public,
            };

            var ringtoneUri = RingtoneManager.GetActualDefaultRingtoneUri(this, RingtoneType.Notification);
            channel.SetSound(ringtoneUri, new AudioAttributes.Builder().SetFlags(AudioFlags.AudibilityEnforced).SetUsage(AudioUsageKind.NotificationCommunicationRequest).Build());

            NotificationManager manager = (NotificationManager)GetSystemService(NotificationService);
            manager.CreateNotificationChannel(channel);
        }

        /// <summary>
        /// Screenstate values are cast straight to WindowManagerFlags, so each Screenstate value
        /// must equal the bits of the Android flag it stands for.
        /// </summary>
        private void SetScreenStateFlags(Screenstate screenStateFlags)
        {
            this.Window.AddFlags((WindowManagerFlags)screenStateFlags);
        }

        private void ClearScreenStateFlags(Screenstate screenStateFlags)
        {
            this.Window.ClearFlags((WindowManagerFlags)screenStateFlags);
        }

        /// <summary>
        /// For a video call, speakerphone is on and the video state is bidirectional; for an audio
        /// call the video state is paused. Once the telecom manager has been asked to place the
        /// call, the method checks callManager.Calls up to 20 times, 100 ms apart (about 2
        /// seconds), for a call with the same Destination.
        /// </summary>
        private async Task<ICall> PlaceCall((string destination, string destinationName, bool isVideoCall) recipientDetails)
        {
            var phoneAccountHandle = UnityContainer.Resolve<Android.Telecom.PhoneAccountHandle>();

            Bundle extras = new Bundle();
            extras.PutParcelable(Android.Telecom.TelecomManager.ExtraPhoneAccountHandle, phoneAccountHandle);
            extras.PutBoolean(Android.Telecom.TelecomManager.ExtraStartCallWithSpeakerphone, recipientDetails.isVideoCall);
            extras.PutInt(Android.Telecom.TelecomManager.ExtraStartCallWithVideoState, recipientDetails.isVideoCall ? (int)Android.Telecom.VideoProfileState.Bidirectional : (int)Android.Telecom.VideoProfileState.Paused);
            extras.PutString("DestinationName", recipientDetails.destinationName);

            // The destination goes into a sip URI whose host matches the scheme the phone account
            // registers, e.g. destination "123" gives "sip:123@DraneTro".
            Android.Net.Uri uri = Android.Net.Uri.Parse($"sip:{recipientDetails.destination}@DraneTro");
            var manager = (Android.Telecom.TelecomManager)GetSystemService(TelecomService);
            manager.PlaceCall(uri, extras);

            var callManager = UnityContainer.Resolve<ICallManager>();
            // Task.Run moves the polling loop off the calling thread.
            return await Task.Run(async () =>
              {
                  var counter = 0;

                  while (counter < 20 && !callManager.Calls.Any(a => a.Value.Destination == recipientDetails.destination))
                  {
                      await Task.Delay(100);
                      counter++;
                  }

                  // If no call appears in time, SingleOrDefault returns the default pair and its
                  // Value is null; if more than one call has the destination, SingleOrDefault
                  // throws.
                  return callManager.Calls.SingleOrDefault(a => a.Value.Destination == recipientDetails.destination).Value;
              });
        }

    }
}
