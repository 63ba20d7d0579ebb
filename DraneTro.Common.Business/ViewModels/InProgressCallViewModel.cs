using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using Unity;

namespace DraneTro.Common.Business.ViewModels
{
    /// <summary>
    /// View model of the call page, one instance for the app: rings an incoming call, answers or
    /// declines it, connects the video, switches microphone, camera and speaker, and ends the call.
    /// </summary>
    public class InProgressCallViewModel : ViewModelBase, IViewModel<string>
    {
        /// <summary>
        /// The navigation parameter that answers the current call instead of naming a call id.
        /// </summary>
        private const string AcceptParameter = "Accept";

        /// <summary>
        /// How long the connect step waits for the video connector to become ready.
        /// </summary>
        private const long ConnectorReadyTimeoutMilliseconds = 10000;

        private readonly ICallManager _callManager;
        private readonly IVidyoController _vidyoController;
        private readonly IPlatformSpecificHelper _platformSpecificHelper;
        private readonly IServiceCall _serviceCall;
        private readonly ILogger _logger;
        private bool _isRinging;
        private bool _allowEndCall = true;
        private string _callStatus;

        public InProgressCallViewModel(ICallManager callManager, IVidyoController vidyoController, IPlatformSpecificHelper platformSpecificHelper, IServiceCall serviceCall, ILogger logger)
        {
            _callManager = callManager;
            _vidyoController = vidyoController;
            _platformSpecificHelper = platformSpecificHelper;
            _serviceCall = serviceCall;
            _logger = logger;

            RingForIncomingCallCommand = new DelegateCommand(async callId => await RingForIncomingCall((string)callId));
            AcceptCallCommand = new DelegateCommand(async () => await AnswerCall());
            DeclineCallCommand = new DelegateCommand(() => _platformSpecificHelper.RejectCall(_callManager.CurrentCall));
            EndCallCommand = new DelegateCommand(async () => await DisconnectCall());
            MicrophoneCommand = new DelegateCommand(() =>
            {
                _callManager.IsMicrophoneOn = !_callManager.IsMicrophoneOn;
                RaisePropertyChanged(nameof(IsMicrophoneOn));
            });
            CameraCommand = new DelegateCommand(() =>
            {
                _callManager.IsCameraOn = !_callManager.IsCameraOn;
                RaisePropertyChanged(nameof(IsCameraOn));
            });
            SpeakerCommand = new DelegateCommand(() =>
            {
                _callManager.IsSpeakerOn = !_callManager.IsSpeakerOn;
                RaisePropertyChanged(nameof(IsSpeakerOn));
            });
            SwitchCameraCommand = new DelegateCommand(() => _callManager.SwitchCamera());

            _vidyoController.ParticipantJoined += OnParticipantJoined;
            _vidyoController.ParticipantLeft += OnParticipantLeft;
        }

        #region Properties

        /// <summary>
        /// True until the call page has shown the current call; set again once the call is over,
        /// so the next call's first navigation shows it ringing.
        /// </summary>
        public static bool IsFirstNavigation { get; set; } = true;

        [Dependency(Keys.CurrentDevice)]
        public Device CurrentDevice { get; set; }

        public string NavigationParameter { get; set; }

        public string LastNavigationParameter { get; private set; }

        public bool IsRinging
        {
            get { return _isRinging; }
            set
            {
                if (value != _isRinging)
                {
                    _isRinging = value;
                    RaisePropertyChanged(nameof(IsRinging));
                }
            }
        }

        public bool AllowEndCall
        {
            get { return _allowEndCall; }
            set
            {
                if (value != _allowEndCall)
                {
                    _allowEndCall = value;
                    RaisePropertyChanged(nameof(AllowEndCall));
                }
            }
        }

        public string CallStatus
        {
            get { return _callStatus; }
            set
            {
                if (value != _callStatus)
                {
                    _callStatus = value;
                    RaisePropertyChanged(nameof(CallStatus));
                }
            }
        }

        public bool IsMicrophoneOn => _callManager.IsMicrophoneOn;

        public bool IsCameraOn => _callManager.IsCameraOn;

        public bool IsSpeakerOn => _callManager.IsSpeakerOn;

        #endregion

        #region Commands

        /// <summary>
        /// Takes the id of the incoming call as its parameter.
        /// </summary>
        public ICommand RingForIncomingCallCommand { get; }

        public ICommand AcceptCallCommand { get; }

        public ICommand DeclineCallCommand { get; }

        public ICommand EndCallCommand { get; }

        public ICommand MicrophoneCommand { get; }

        public ICommand CameraCommand { get; }

        /// <summary>
        /// Bound to the page's audio mute button.
        /// </summary>
        public ICommand SpeakerCommand { get; }

        public ICommand SwitchCameraCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        /// "Accept" answers the current call; a call id shows that call ringing.
        /// </summary>
        public async Task<bool> OnNavigatedTo(string parameter)
        {
            LastNavigationParameter = parameter;
            if (parameter == AcceptParameter)
            {
                await AnswerCall();
            }
            else if (IsFirstNavigation && parameter != null && _callManager.Calls.TryGetValue(parameter, out var call))
            {
                IsFirstNavigation = false;
                IsRinging = true;
                AllowEndCall = true;
                CallStatus = DescribeCall(call);
            }
            return true;
        }

        /// <summary>
        /// Makes the incoming call the current one, reports it ringing to the backend and shows it.
        /// </summary>
        private async Task RingForIncomingCall(string callId)
        {
            try
            {
                var call = _callManager.Calls[callId];
                _callManager.CurrentCall = call;
                IsRinging = true;
                AllowEndCall = true;
                await _callManager.IncomingCallRinging(callId);
                CallStatus = DescribeCall(call);
            }
            catch (Exception ex)
            {
                _logger.LogException(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(InProgressCallViewModel), ex);
            }
        }

        /// <summary>
        /// Answers the current incoming call: the notification goes, the backend hears the answer
        /// and the video connects.
        /// </summary>
        private async Task AnswerCall()
        {
            try
            {
                var call = _callManager.CurrentCall;
                _platformSpecificHelper.AcceptCall(call);
                await _callManager.IncomingCallAnswer(call.Id, call.TargetPlatform, call.SourcePlatform, call.SourceMessageId);
                call.Answer();
                await AcceptCall(call.Id);
            }
            catch (Exception ex)
            {
                _logger.LogException(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(InProgressCallViewModel), ex);
            }
        }

        /// <summary>
        /// Connects the video of an answered call and turns camera, microphone and speaker on. A
        /// call the patient placed has no video token from a push, so the patient's is fetched.
        /// </summary>
        public async Task AcceptCall(string callId)
        {
            var call = _callManager.Calls[callId];
            IsRinging = false;
            AllowEndCall = true;
            if (string.IsNullOrEmpty(call.VideoToken))
            {
                call.VideoToken = await _serviceCall.GetVidyoConnectionToken(CurrentDevice.Id);
            }

            await _vidyoController.WaitTillReadyForConnection(ConnectorReadyTimeoutMilliseconds);
            if (!_vidyoController.ConnectToHost(_platformSpecificHelper.GetServerPool(), call.VideoToken, Settings.Name, callId))
            {
                _logger.LogMessage(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(InProgressCallViewModel), $"Video connection for call ID {callId} failed.");
                CallStatus = CallStateDescriptions.PatientCallStateDescriptions[CallState.Failed];
                return;
            }

            Helpers.Constants.IS_CALL_ANSWERED = true;
            _callManager.IsCameraOn = true;
            _callManager.IsMicrophoneOn = true;
            _callManager.IsSpeakerOn = true;
            RaisePropertyChanged(nameof(IsCameraOn));
            RaisePropertyChanged(nameof(IsMicrophoneOn));
            RaisePropertyChanged(nameof(IsSpeakerOn));
            CallStatus = DescribeCall(call);
        }

        /// <summary>
        /// Ends the current call as the patient, leaves the video room and goes back to the page
        /// below the call page.
        /// </summary>
        public async Task DisconnectCall()
        {
            var call = _callManager.CurrentCall;
            if (call != null)
            {
                await _callManager.DisconnectCall(call.Id, false, true);
                CallStatus = DescribeCall(call);
            }

            await _vidyoController.Disconnect();
            Helpers.Constants.IS_CALL_ANSWERED = false;
            IsFirstNavigation = true;
            IsRinging = false;
            await Navigation.PopPage(CurrentDevice);
        }

        /// <summary>
        /// Shows that the other end's phone is ringing for the patient's outgoing call.
        /// </summary>
        public void SetRingingStatusForProvider()
        {
            var call = _callManager.CurrentCall;
            if (call != null)
            {
                CallStatus = DescribeCall(call);
            }
        }

        private void OnParticipantJoined(string participantName)
        {
            CallStatus = string.Format(CallStateDescriptions.PatientCallStateDescriptions[CallState.Accepted], participantName);
        }

        /// <summary>
        /// The other end left the room, so the call ends.
        /// </summary>
        private async void OnParticipantLeft(string participantName)
        {
            try
            {
                CallStatus = CallStateDescriptions.PatientCallStateDescriptions[CallState.Disconnected];
                await DisconnectCall();
            }
            catch (Exception ex)
            {
                _logger.LogException(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(InProgressCallViewModel), ex);
            }
        }

        private static string DescribeCall(ICall call)
        {
            return string.Format(CallStateDescriptions.PatientCallStateDescriptions[call.CallState], call.OtherEndName);
        }

        #endregion
    }
}
