/*
 * Code-behind for the in-progress video call screen. The constructor hands the XAML video view to
 * the Vidyo controller and resolves the view model from the Unity container. Press and release
 * handlers scale button groups for tap feedback. Size changes are forwarded to the controller, and
 * appearing and disappearing set and clear screen-wake flags. The back button asks for
 * confirmation before disconnecting through the view model. The ringtone helpers share a global
 * playing flag in Constants and keep a local flag that records whether a call option was chosen.
 */
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.Business.ServiceRequestResponseObjects;
using DraneTro.Common.Business.ViewModels;
using DraneTro.Common.DataModel;
using DraneTro.Common.MobileUI.Helpers;
using Plugin.SimpleAudioPlayer;
using System;
using System.Threading.Tasks;
using Unity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Constants = DraneTro.Common.Business.Helpers.Constants;
using UIConstants = DraneTro.Common.MobileUI.Helpers.Constants;

namespace DraneTro.Common.MobileUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InProgressCallPage : ContentPage, IView<string>, INavigable
    {
        /// <summary>
        /// These flags let the call screen show over the lock screen, keep it on and turn it on.
        /// The same value is set on Appearing and cleared on Disappearing, so the two calls stay
        /// matched.
        /// </summary>
        private const Screenstate screenStateFlags = Screenstate.ShowWhenLocked | Screenstate.KeepScreenOn | Screenstate.TurnScreenOn;

        /// <summary>
        /// Last page size the controller was told about. It starts at zero, so the first allocation
        /// after the video view has a size always notifies the controller.
        /// </summary>
        private double _pageWidth;
        private double _pageHeight;
        /// <summary>
        /// Set from the back-button confirmation dialog and read again when OnBackButtonPressed
        /// returns.
        /// </summary>
        private bool exit = false;
        private readonly IVidyoController _vidyoController;
        private readonly ILogger _logger;
        private readonly IPlatformSpecificHelper _platformSpecificHelper;
        private readonly INavigationHelper _navigationHelper;
        private readonly IUnityContainer _unityContainer;
        /// <summary>
        /// Created by InitializePlayer. StopRingTone and PlayRingtone use it, so it must be
        /// assigned before either is called.
        /// </summary>
        private ISimpleAudioPlayer _player;

        public IUnityContainer UnityContainer { get => _unityContainer; }
        public InProgressCallPage(
            ICallManager callManager,
            INavigationHelper navigationHelper,
            IVidyoController vidyoController,
            ILogger logger,
            IPlatformSpecificHelper platformSpecificHelper,
            IServiceCall serviceCall,
            IUnityContainer unityContainer)
        {
            InitializeComponent();
            _vidyoController = vidyoController;
            _logger = logger;
            _platformSpecificHelper = platformSpecificHelper;
            _unityContainer = unityContainer;
            // Gives the controller the XAML VideoView so video is rendered into it.
            _vidyoController.SetNativeView(VideoView);

            var inProgressCallViewModel = unityContainer.Resolve<InProgressCallViewModel>();
            // The same instance serves as ViewModel for code-behind and as BindingContext for XAML
            // bindings.
            BindingContext = ViewModel = inProgressCallViewModel;

            _navigationHelper = navigationHelper;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        public InProgressCallViewModel ViewModel { get; }
        /// <summary>
        /// Explicit interface member that returns the same view model through the generic IView
        /// contract.
        /// </summary>
        IViewModel<string> IView<string>.ViewModel => ViewModel;
        public NavigationView NavigationView => NavigationView.InProgressCall;
        public bool RetainInNavigationStack => false;


        #region End call button

        private void EndCallButton_Pressed(object sender, EventArgs e)
        {
            // Shrinking to 80% while pressed gives tap feedback, and Released restores scale 1.
            // Every button pair below follows this pattern.
            EndCallButtonSet.Scale = 0.8;
        }

        private void EndCallButton_Released(object sender, EventArgs e)
        {
            EndCallButtonSet.Scale = 1;
        }

        #endregion

        #region AudioMute button

        private void AudioMuteButton_Pressed(object sender, EventArgs e)
        {
            AudioMuteButtonSet.Scale = 0.8;
        }

        private void AudioMuteButton_Released(object sender, EventArgs e)
        {
            AudioMuteButtonSet.Scale = 1;
        }

        #endregion

        #region VideoCamera button

        private void VideoCameraButton_Pressed(object sender, EventArgs e)
        {
            VideoButtonSet.Scale = 0.8;
        }

        private void VideoCameraButton_Released(object sender, EventArgs e)
        {
            VideoButtonSet.Scale = 1;
        }

        #endregion

        #region Microphone button

        private void MicrophoneButton_Pressed(object sender, EventArgs e)
        {
            MicrophoneButtonSet.Scale = 0.8;
        }

        private void MicrophoneButton_Released(object sender, EventArgs e)
        {
            MicrophoneButtonSet.Scale = 1;
        }
        #endregion

        #region SwitchCamera button

        private void SwitchCameraButton_Pressed(object sender, EventArgs e)
        {
            SwitchCameraButtonSet.Scale = 0.8;
            // Both switch-camera sets scale together, so whichever one is shown gets the feedback.
            SwitchCameraButtonSetPatient.Scale = 0.8;
        }

        private void SwitchCameraButton_Released(object sender, EventArgs e)
        {
            SwitchCameraButtonSet.Scale = 1;
            SwitchCameraButtonSetPatient.Scale = 1;
        }
        #endregion



        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // necessary to fix issue in UWP where video is extremely blurry
            if (VideoView.Width > 0 && VideoView.Height > 0)
            {
                // The 0.001 tolerance avoids re-notifying when the size is the same. For example,
                // 800x600 to 600x800 differs, so the size is stored and the controller notified; a
                // repeated 600x800 is skipped.
                if (Math.Abs(width - _pageWidth) > 0.001 || Math.Abs(height - _pageHeight) > 0.001)
                {
                    _pageWidth = width;
                    _pageHeight = height;

                    // Calls the size handler directly with null args, which it never reads.
                    VideoView_SizeChanged(this, null);
                }
            }

            // Logged on every allocation, whether or not the controller was notified.
            _logger.LogMessage(LogLevel.Information, UIConstants.MODULE_NAME, nameof(InProgressCallPage), string.Format("Vidyo component size allocated: Height: {0}, Width: {1}", height, width));
        }

        private void VideoView_SizeChanged(object sender, EventArgs e)
        {
            // Lets the controller adjust video to the view's new dimensions.
            _vidyoController.OnOrientationChange();
            _logger.LogMessage(LogLevel.Information, UIConstants.MODULE_NAME, nameof(InProgressCallPage), string.Format("Vidyo component size changed: Height: {0}, Width: {1}", VideoView.Height, VideoView.Width));
        }

        private void ContentPage_Appearing(object sender, EventArgs e)
        {
            _logger.LogMessage(LogLevel.Information, UIConstants.MODULE_NAME, nameof(InProgressCallPage), "InProgressCallScreen Appearing");
            // Cleared again in ContentPage_Disappearing so the flags do not outlive this page.
            _platformSpecificHelper.SetScreenStateFlags(screenStateFlags);
        }

        private void ContentPage_Disappearing(object sender, EventArgs e)
        {
            _logger.LogMessage(LogLevel.Information, UIConstants.MODULE_NAME, nameof(InProgressCallPage), "InProgressCallScreen Disappearing");
            _platformSpecificHelper.ClearScreenStateFlags(screenStateFlags);
        }

        protected override bool OnBackButtonPressed()
        {
            // While ringing, no dialog is shown and true is returned, so the back press is
            // swallowed and nothing is ended.
            if (!ViewModel.IsRinging)
            {
                // DisplayAlert is awaited on the main thread, but this method returns before the
                // user answers, so the return uses exit as it stands at that moment.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    exit = await DisplayAlert(
                        "Carewell",
                        "This action will end the call. Are you sure you want to continue?",
                        "Yes",
                        "No");

                    if (exit)
                    {
                        // Disables ending the call and shows a status first. The 500 ms delay
                        // gives the status time to render before DisconnectCall runs.
                        ViewModel.AllowEndCall = false;
                        ViewModel.CallStatus = "Disconnecting...";
                        await Task.Delay(500);

                        Device.BeginInvokeOnMainThread(async () => await ViewModel.DisconnectCall());
                    }
                });

                return !exit;
            }

            // Returning true tells Xamarin.Forms the back press is handled, so the page is not
            // popped.
            return true;
        }


        public bool IsRingtonePlaying { get; set; }
        /// <summary>
        /// Becomes true once the user accepts or ends a call and is never reset here, so
        /// PlayRingtone stays silent afterwards.
        /// </summary>
        private bool _isCallOptionClicked { get; set; }

        #region IncomingEndCallButton
        private void IncomingEndCallButton_Pressed(object sender, EventArgs e)
        {
            IncomingEndCallButtonSet.Scale = 0.8;
        }

        private void IncomingEndCallButton_Released(object sender, EventArgs e)
        {
            IncomingEndCallButtonSet.Scale = 1;
            // The ringtone is stopped here only on iOS while the app is awake.
            if (Device.RuntimePlatform == Device.iOS && DraneTro.Common.Business.Helpers.Constants.IsApplicationAwake)
            {
                StopRingTone();
            }
        }
        #endregion

        #region AcceptCallButton
        private void AcceptCallButton_Pressed(object sender, EventArgs e)
        {
            AcceptCallButtonSet.Scale = 0.8;
        }

        private void AcceptCallButton_Released(object sender, EventArgs e)
        {
            AcceptCallButtonSet.Scale = 1;
            if (Device.RuntimePlatform == Device.iOS && DraneTro.Common.Business.Helpers.Constants.IsApplicationAwake)
            {
                StopRingTone();
            }
        }
        #endregion

        #region Audiorelated
        public void StopRingTone()
        {
            // The local flag is set first so later PlayRingtone calls are suppressed. The shared
            // Constants flag is reset so other code sees no ringtone playing.
            _isCallOptionClicked = true;
            _player.Stop();
            Constants.IsRingtonePlaying = false;
        }

        private void InitializePlayer()
        {
            _player = CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();
            // Loads the bundled ringtone.mp3 asset so Play can start it later.
            _player.Load("ringtone.mp3");
        }

        public void PlayRingtone()
        {
            // Plays only when no call option was chosen, the shared flag says no ringtone is
            // playing, and the app is awake.
            if (!_isCallOptionClicked && !Constants.IsRingtonePlaying && Constants.IsApplicationAwake)
            {
                _player.Play();
            }
        }
        #endregion
    }
}
