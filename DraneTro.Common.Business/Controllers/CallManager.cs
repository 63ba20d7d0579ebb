/*
 * Coordinates the lifecycle of video calls on the current device: placing outgoing calls,
 * answering, rejecting, holding and disconnecting calls, and reporting each step to a backend
 * through IServiceCall. Most handlers look up an ICall in the shared Calls dictionary by its ID,
 * change its CallState, ask the call or the platform helper to act, and send a CallRequest or
 * CallResponse. The source and target fields of that message are arranged according to which side
 * the message comes from. Calls and CurrentCall are shared state; the reject, no-answer and
 * disconnect handlers clear them, and the waiting handler removes only its own entry. The
 * microphone, camera and speaker flags are mirrored into privacy settings on the video controller,
 * and holding a call saves the camera and microphone flags so they can be restored later.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Unity;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.Business.ViewModels;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;

namespace DraneTro.Common.Business.Controllers
{
    /// <summary>
    /// Implements ICallManager. Every dependency arrives through the constructor except
    /// CurrentDevice, which Unity sets by property injection after construction, so CurrentDevice
    /// is not yet available inside the constructor.
    /// </summary>
    public class CallManager : ICallManager
    {
        #region Constant fields

        /// <summary>
        /// The window flags are combined with bitwise OR so that one value can be passed to
        /// ClearScreenStateFlags; IncomingCallReject is the only method here that uses it.
        /// </summary>
        private const Constants.Screenstate screenStateFlags =
            Constants.Screenstate.KeepScreenOn |
            Constants.Screenstate.Fullscreen |
            Constants.Screenstate.IgnoreCheekPresses |
            Constants.Screenstate.ShowWhenLocked |
            Constants.Screenstate.TurnScreenOn;

        #endregion

        #region Private fields

        private readonly IPlatformSpecificHelper _platformSpecificController;
        private readonly IVidyoController _vidyoController;
        private readonly IServiceCall _serviceCall;
        private readonly ILogger _logger;
        private readonly IUnityContainer _unityContainer;
        /// <summary>
        /// These three flags start as false, so the first assignment of true reaches the video
        /// controller, while assigning false before that is a no-op.
        /// </summary>
        private bool _isMicrophoneOn = false;
        private bool _isCameraOn = false;
        private bool _isSpeakerOn = false;
        /// <summary>
        /// Holds the camera flag in Item1 and the microphone flag in Item2. SetCallOnHold saves it
        /// and RemoveCallFromHold resets it to null after restoring.
        /// </summary>
        private Tuple<bool, bool> _callStateBackup;

        #endregion

        #region Constructors

        public CallManager(IPlatformSpecificHelper platformSpecificController,
            IVidyoController vidyoController,
            IServiceCall serviceCall,
            ILogger logger,
            SynchronizationContext synchronizationContext,
            IUnityContainer unityContainer)
        {
            // Initialization
            this._platformSpecificController = platformSpecificController;
            this._vidyoController = vidyoController;
            this._unityContainer = unityContainer;
            this._serviceCall = serviceCall;
            this._logger = logger;
            // The context is only exposed through the get-only SynchronizationContext property; no
            // method in this class posts to it.
            this.SynchronizationContext = synchronizationContext;
        }

        #endregion

        #region ICallManager implementation

        /// <summary>
        /// Picks the local zone's daylight or standard name, depending on whether DateTime.Now
        /// falls in daylight saving time, and maps that abbreviation to a spelled-out name. For
        /// example, a DaylightName of "PDT" in summer yields "Pacific Daylight Time". Any name not
        /// listed, including one that is already spelled out, leaves the result as string.Empty,
        /// and that value is what goes into the Timezone fields of the service messages.
        /// </summary>
        public string GetTimeZoneAbbreviation()
        {
            string timeZone = string.Empty;

            string abbreviation = DateTime.Now.IsDaylightSavingTime() ? TimeZoneInfo.Local.DaylightName
                : TimeZoneInfo.Local.StandardName;

            switch (abbreviation)
            {
                case "IST":
                    timeZone = "India Standard Time";
                    break;
                case "AST":
                    timeZone = "Atlantic Standard Time";
                    break;
                case "EST":
                    timeZone = "Eastern Standard Time";
                    break;
                case "EDT":
                    timeZone = "Eastern Daylight Time";
                    break;
                case "CST":
                    timeZone = "Central Standard Time";
                    break;
                case "CDT":
                    timeZone = "Central Daylight Time";
                    break;
                case "MST":
                    timeZone = "Mountain Standard Time";
                    break;
                case "MDT":
                    timeZone = "Mountain Daylight Time";
                    break;
                case "PST":
                    timeZone = "Pacific Standard Time";
                    break;
                case "PDT":
                    timeZone = "Pacific Daylight Time";
                    break;
                case "AKST":
                    timeZone = "Alaska Time";
                    break;
                case "AKDT":
                    timeZone = "Alaska Daylight Time";
                    break;
                case "HST":
                    timeZone = "Hawaii Standard Time";
                    break;
                case "HAST":
                    timeZone = "Hawaii-Aleutian Standard Time";
                    break;
                case "HADT":
                    timeZone = "Hawaii-Aleutian Daylight Time";
                    break;
                case "SST":
                    timeZone = "Samoa Standard Time";
                    break;
                case "SDT":
                    timeZone = "Samoa Daylight Time";
                    break;
                case "CHST":
                    timeZone = "Chamorro Standard Time";
                    break;
            }

            return timeZone;
        }

        /// <summary>
        /// A dependency to CurrentDevice in the resolver
        /// </summary>
        [Dependency(Constants.Keys.CurrentDevice)]
        public Device CurrentDevice
        {
            get;
            set;
        }

        public bool IsMicrophoneOn
        {
            get
            {
                return _isMicrophoneOn;
            }
            set
            {
                // Only a real change reaches the controller. Privacy is the inverse of the flag,
                // so turning the microphone on calls SetMicrophonePrivacy(false).
                if (value != _isMicrophoneOn)
                {
                    _isMicrophoneOn = value;
                    SetMicrophonePrivacy(!value);
                }
            }
        }

        public bool IsCameraOn
        {
            get
            {
                return _isCameraOn;
            }
            set
            {
                // The same change-only rule applies as for the microphone, so setting the current
                // value again sends nothing to the controller.
                if (value != _isCameraOn)
                {
                    _isCameraOn = value;
                    SetCameraPrivacy(!value);
                }
            }
        }

        public bool IsSpeakerOn
        {
            get
            {
                return _isSpeakerOn;
            }
            set
            {
                // Speaker privacy follows the same inverse, change-only pattern.
                if (value != _isSpeakerOn)
                {
                    _isSpeakerOn = value;
                    SetSpeakerPrivacy(!value);
                }
            }
        }

        public DeviceUserType DeviceUserType { get; set; }

        /// <summary>
        /// Keyed by call ID. Every handler that takes a callGuid checks this dictionary first and
        /// returns early when the key is missing. StartCall stores its call in CurrentCall but does
        /// not add it here.
        /// </summary>
        public IDictionary<string, ICall> Calls { get; } = new Dictionary<string, ICall>();

        public ICall CurrentCall { get; set; }

        public DeviceState DeviceState
        {
            get
            {
                // Reads and writes pass straight through to CurrentDevice, so the injected device
                // must be set before DeviceState is used.
                return this.CurrentDevice.State;
            }
            set
            {
                this.CurrentDevice.State = value;
            }
        }

        public SynchronizationContext SynchronizationContext { get; }

        public string TargetMessagingID { get; set; }

        public Device DeviceDetails { get; set; }

        /// <summary>
        /// Places an outgoing call as the patient side and registers it with the service. The
        /// platform PlaceCall delegate creates the ICall; if it yields null, the method returns
        /// null without contacting the service. Only an OK status makes the call CurrentCall in
        /// state Requested and marks the device Connected. Any other status disconnects the call
        /// with Failed and also returns null, so callers see null for both failure paths.
        /// </summary>
        public async Task<ICall> StartCall(string destinationId, string destinationName,
            string remoteNotificationId, string providerName, bool isFromSystem = false,
            string sourceMessageId = "", string targetMessageId = "",
            string targetPlatform = "", string userName = "", bool isDebugMode = false)
        {
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                "Started call to " + destinationId + " with name " + destinationName + ".");

            if (string.IsNullOrWhiteSpace(destinationName))
            {
                destinationName = destinationId;
            }

            // The tuple passes the destination ID, the display name (already defaulted to the ID
            // when blank or whitespace) and the constant true.
            ICall call = await _platformSpecificController.PlaceCall.Invoke((destinationId, destinationName, true));

            if (call == null)
            {
                this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                    "Call is null");

                return null;
            }

            // IsSource marks this device as the caller. The message IDs and platforms are stored
            // on the call because DisconnectCall later copies or swaps them into its response.
            call.IsSource = true;
            call.SourceMessageId = sourceMessageId;
            call.TargetMessageId = targetMessageId;
            call.TargetPlatform = targetPlatform;
            call.RemoteNotificationId = remoteNotificationId;
            call.Source = userName;
            // This side always reports GoogleCloudMessaging as its own platform, and the request
            // below repeats the same value.
            call.SourcePlatform = NotificationPlatform.GoogleCloudMessaging.ToString();
            DeviceUserType = DeviceUserType.Patient; /* As of now device type is only patient */

            // Initiate call request will call service calling to notify service about this call
            var connectionRequest = new CallRequest
            {
                SourceId = userName,
                SourceDeviceUserType = DeviceUserType.Patient.ToString(),
                TargetId = call.Destination,
                TargetDeviceUserType = DeviceUserType.Provider.ToString(),
                IsVideoEnabled = true,
                ConversationId = call.Id,
                TimeZone = this.GetTimeZoneAbbreviation(),
                SourceMessageId = sourceMessageId,
                TargetMessageId = targetMessageId,
                SourcePlatform = NotificationPlatform.GoogleCloudMessaging.ToString(),
                TargetPlatform = targetPlatform,
                IsPatientDebugMode = isDebugMode,
                IsProviderDebugMode = _unityContainer.Resolve<bool>("IsDebugMode"),
                ProviderName = providerName
            };

            // Service call InitiateCallRequest
            if (await _serviceCall.InitiateCallRequest(connectionRequest) == HttpStatusCode.OK)
            {
                this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                    "Sending call request successful.");
                // The device state and CurrentCall change only after the service accepts the
                // request, so a failed request leaves both as they were.
                this.DeviceState = DeviceState.Connected;
                this.CurrentCall = call;
                call.CallState = CallState.Requested;
                return call;
            }

            // The whole request is written to the error log as indented JSON, so the fields the
            // service refused can be inspected.
            this._logger.LogMessage(Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                "Sending call request failed: " + Newtonsoft.Json.JsonConvert.SerializeObject(connectionRequest,
                    Newtonsoft.Json.Formatting.Indented));
            // otherwise
            call.Disconnect(CallResponseCode.Failed);
            return null;
        }

        /// <summary>
        /// Ends a call locally and reports it to the service. An unknown ID is logged and returns
        /// true, whereas the incoming-call handlers return false in that case. Calls is emptied and
        /// CurrentCall cleared before the service request, so local state is reset even if the
        /// request fails. The return value reports only whether the service answered OK.
        /// </summary>
        public async Task<bool> DisconnectCall(string callGuid, bool isFromSystem = false,
            bool isFromPatient = false)
        {
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                "Disconnecting call with the ID " + callGuid + ".");
            // check for call id validity
            if (!Calls.ContainsKey(callGuid))
            {
                // error handling
                this._logger.LogMessage(Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                    "No calls with the ID " + callGuid + " in the call list.");
                return true;
            }

            // invoke platform specific handler
            this._platformSpecificController.CallAction = CallAction.Disconnect_Ongoing;
            // CallAction is set to Disconnect_Ongoing on the platform helper before the call's
            // state is read and changed.
            ICall call = Calls[callGuid];
            /* update service */
            CallResponse connectionResponse = null;
            var disconnectCode = GetCallResponseFromCallState(call);
            var isPatientAlreadyDisconnected = call.CallState == CallState.Disconnected;
            // The state is read into disconnectCode and isPatientAlreadyDisconnected before being
            // overwritten with Disconnected, so both still reflect the state the call was in before this
            // disconnect.
            call.CallState = CallState.Disconnected;
            var patientDeviceUserType = DeviceUserType.Patient;
            var providerDeviceUserType = DeviceUserType.Provider;
            // In the patient branch, SourcePlatform, TargetPlatform and the two message IDs are
            // swapped relative to the call, and UserName is the call's Source. SourceId is the
            // call's Target in both branches.
            if (isFromPatient)
            {
                connectionResponse = new CallResponse
                {
                    ConversationId = call.Id,
                    CallResponseCode = disconnectCode,
                    SourceId = call.Target,
                    SourcePlatform =  call.TargetPlatform,
                    UserName = call.Source,
                    PatientId = call.Target,
                    TargetPlatform =  call.SourcePlatform,
                    SourceMessageId = call.TargetMessageId,
                    TargetMessageId = call.SourceMessageId,
                    IsFromPatient = true,
                    Timezone = GetTimeZoneAbbreviation(),
                    TargetUserType = patientDeviceUserType.ToString(),
                    SourceUserType = providerDeviceUserType.ToString(),
                    IsProviderDebugMode =  call.IsProviderDebugMode,
                    IsPatientDebugMode = call.IsPatientDebugMode,
                };
            }
            else
            {
                // On the provider side, the platforms and message IDs keep the call's own
                // orientation. Only this branch tells the service whether the call was already
                // Disconnected before this method ran.
                connectionResponse = new CallResponse
                {
                    ConversationId = call.Id,
                    CallResponseCode = disconnectCode,
                    SourceId = call.Target,
                    SourcePlatform =  call.SourcePlatform,
                    UserName = call.Target,
                    PatientId = call.Source,
                    TargetPlatform = call.TargetPlatform,
                    SourceMessageId = call.SourceMessageId,
                    TargetMessageId = call.TargetMessageId,
                    IsFromPatient = false,
                    Timezone = GetTimeZoneAbbreviation(),
                    TargetUserType = providerDeviceUserType.ToString(),
                    SourceUserType = patientDeviceUserType.ToString(),
                    IsProviderDebugMode =  call.IsProviderDebugMode,
                    IsPatientDebugMode = call.IsPatientDebugMode,
                    IsPatientAlreadyDisconnected = isPatientAlreadyDisconnected
                };
            }

            // With isFromSystem set, the call object's Disconnect is skipped; the clearing of
            // Calls and the service update still run.
            if (!isFromSystem)
            {
                call.Disconnect(CallResponseCode.HangUp);
            }

            // clear the call list
            Calls.Clear();

            // set current call to null
            CurrentCall = null;
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                "Creating the service call for Disconnect.");
            // The response was built before Calls was cleared, so it still carries the call's
            // data.
            var result = await this._serviceCall.DisconnectCall(connectionResponse);
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                $"Call ID {callGuid} disconnection result {result}.");
            return result == HttpStatusCode.OK;
        }

        /// <summary>
        /// Only a patient build distinguishes reject and no-answer. A provider build always reports
        /// HangUp. Any other state, including Busy and Ongoing, falls to
        /// HangUp as well.
        /// </summary>
        private CallResponseCode GetCallResponseFromCallState(ICall call)
        {
            // The result depends on Constants.Settings.IsProvider as well as the call. For
            // example, a call in Declined maps to Declined on a patient build but to HangUp on a
            // provider build.
            if (!Constants.Settings.IsProvider )
            {
                // Patient
                switch (call.CallState)
                {
                    case CallState.Declined:
                        return CallResponseCode.Declined;
                    case CallState.NoAnswer:
                        // A NoAnswer state is what UpdateOutgoingCallStatus sets on NoAnswer, so
                        // here it maps back to NoAnswer.
                        return CallResponseCode.NoAnswer;
                    default:
                        return CallResponseCode.HangUp;
                }
            }
            else
            {
                return CallResponseCode.HangUp;
            }
        }

        /// <summary>
        /// Applies the remote side's answer to an outgoing call. Each handled code sets the
        /// matching CallState; Accepted then awaits the view model's AcceptCall, and the ending
        /// codes Declined, Busy, NoAnswer, HangUp and Failed all await its DisconnectCall. An
        /// unknown ID, or a code the switch does not list, changes nothing.
        /// </summary>
        public async Task UpdateOutgoingCallStatus(string callGuid, CallResponseCode connectionResponse)
        {
            // check for valid call ID
            if (Calls.ContainsKey(callGuid))
            {
                ICall outgoingCall = Calls[callGuid];
                // The view model is resolved from the container on every update, before the code
                // is inspected, even when the switch then ignores the code.
                var callVM = this._unityContainer.Resolve<InProgressCallViewModel>();

                switch (connectionResponse)
                {
                    case CallResponseCode.Accepted:
                        {
                            // The state is set before awaiting, so it is already Ongoing while
                            // AcceptCall runs.
                            outgoingCall.CallState = CallState.Ongoing;
                            await callVM.AcceptCall(outgoingCall.Id);
                            break;
                        }

                    case CallResponseCode.Declined:
                        {
                            // On a patient build, GetCallResponseFromCallState maps this Declined
                            // state back to a Declined code when DisconnectCall later reads it.
                            outgoingCall.CallState = CallState.Declined;
                            await callVM.DisconnectCall();
                            break;
                        }
                    case CallResponseCode.Busy:
                        {
                            // Busy, like Disconnected and Failed below, falls to HangUp in
                            // GetCallResponseFromCallState, so the service receives a hang-up for
                            // all three.
                            outgoingCall.CallState = CallState.Busy;
                            await callVM.DisconnectCall();
                            break;
                        }

                    case CallResponseCode.NoAnswer:
                        {
                            outgoingCall.CallState = CallState.NoAnswer;
                            await callVM.DisconnectCall();
                            break;
                        }

                    case CallResponseCode.HangUp:
                        {
                            outgoingCall.CallState = CallState.Disconnected;
                            await callVM.DisconnectCall();
                            break;
                        }

                    case CallResponseCode.Failed:
                        {
                            outgoingCall.CallState = CallState.Failed;
                            await callVM.DisconnectCall();
                            break;
                        }

                    case CallResponseCode.RingingOnOtherEnd:
                        {
                            outgoingCall.CallState = CallState.RingingOnOtherEnd;
                            // Ringing is the only handled code that requests no disconnect, and
                            // the only one that awaits nothing.
                            callVM.SetRingingStatusForProvider();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Tells the service that this device is ringing for an incoming call. The call becomes
        /// CurrentCall before the request, and RingingOnOtherEnd is raised on the call after the
        /// request whatever its status. A failed report therefore still leaves the call ringing
        /// locally.
        /// </summary>
        public async Task<bool> IncomingCallRinging(string callGuid, bool isFromSystem = false)
        {
            // Service call
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                "Call ID " + callGuid + " ringing.");
            // check for  validity
            if (!Calls.ContainsKey(callGuid))
            {
                // error handling
                this._logger.LogMessage(Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                    "No calls with the ID " + callGuid + " in the call list.");
                return false;
            }

            var incomingCall = this.Calls[callGuid];
            var patientDeviceUserType = DeviceUserType.Patient;
            var providerDeviceUserType = DeviceUserType.Provider;

            // set call state first
            incomingCall.CallState = CallState.RingingOnOtherEnd;

            // In every response built on this receiving side, the call's Source becomes UserName
            // and its Target becomes PatientId. The platforms and message IDs are swapped so they
            // point back to the caller, and SourceId is CurrentDevice.Id.
            var target = incomingCall.Target;
            var source = incomingCall.Source;
            // invoke service to tell that ringing
            var connectionResponse = new CallResponse
            {
                ConversationId = incomingCall.Id,
                CallResponseCode = CallResponseCode.RingingOnOtherEnd,
                SourceId = CurrentDevice.Id,
                SourcePlatform = incomingCall.TargetPlatform,
                UserName = source,
                PatientId = target,
                TargetPlatform = incomingCall.SourcePlatform,
                SourceMessageId = incomingCall.TargetMessageId,
                TargetMessageId = incomingCall.SourceMessageId,
                IsFromPatient = true,
                Timezone = GetTimeZoneAbbreviation(),
                TargetUserType = patientDeviceUserType.ToString(),
                SourceUserType = providerDeviceUserType.ToString(),
                IsProviderDebugMode =  incomingCall.IsProviderDebugMode,
                IsPatientDebugMode = incomingCall.IsPatientDebugMode,
            };

            CurrentCall = incomingCall;

            var result = await this._serviceCall.RespondToIncomingCall(connectionResponse);
            // send vidyo ring event
            incomingCall.RingingOnOtherEnd();
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                $"Call ID {callGuid} ringing result: {result}.");
            return result == HttpStatusCode.OK;
        }

        /// <summary>
        /// Reports acceptance of an incoming call with an Accepted response laid out like the
        /// ringing one. The platform and message fields come from the stored call, not from the
        /// string arguments.
        /// </summary>
        public async Task<bool> IncomingCallAnswer(string callGuid, string targetPlatform, string sourcePlatform,
            string sourceMessagingId)
        {
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                "Call ID " + callGuid + " answer.");
            // check for  validity
            if (!Calls.ContainsKey(callGuid))
            {
                // error handling
                this._logger.LogMessage(Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                "No calls with the ID " + callGuid + " in the call list.");
                return false;
            }

            // call platform specific handler
            var incomingCall = Calls[callGuid];
            // Answer does not change CallState here. The transition to Ongoing happens in
            // UpdateOutgoingCallStatus on Accepted.
            this._platformSpecificController.CallAction = CallAction.Answer_Incoming;
            var patientDeviceUserType = DeviceUserType.Patient;
            var providerDeviceUserType = DeviceUserType.Provider;

            var target = incomingCall.Target;
            var source = incomingCall.Source;
            // call service background call
            var connectionResponse = new CallResponse
            {
                ConversationId = incomingCall.Id,
                CallResponseCode = CallResponseCode.Accepted,
                SourceId = CurrentDevice.Id,
                SourcePlatform = incomingCall.TargetPlatform,
                UserName = source,
                PatientId = target,
                TargetPlatform = incomingCall.SourcePlatform,
                SourceMessageId = incomingCall.TargetMessageId,
                TargetMessageId = incomingCall.SourceMessageId,
                IsFromPatient = true,
                Timezone = GetTimeZoneAbbreviation(),
                TargetUserType = patientDeviceUserType.ToString(),
                SourceUserType = providerDeviceUserType.ToString(),
                IsProviderDebugMode =  incomingCall.IsProviderDebugMode,
                IsPatientDebugMode = incomingCall.IsPatientDebugMode,
            };

            // Only the service status is returned; Calls and CurrentCall are left as they were.
            var result = await this._serviceCall.RespondToIncomingCall(connectionResponse);
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                $"Call ID {callGuid} answer result: {result}.");
            return result == HttpStatusCode.OK;
        }

        /// <summary>
        /// Declines an incoming call. It sets the state to Declined, disconnects the call unless
        /// isFromSystem, clears the shared call data, then sends the Declined response and clears
        /// the screen flags. It returns true whenever the ID was found, whatever the service
        /// answered, because the result is only logged.
        /// </summary>
        public async Task<bool> IncomingCallReject(string callGuid, bool isFromSystem = false)
        {
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                "Incoming call ID " + callGuid + " rejecting.");
            // check for  validity
            if (!Calls.ContainsKey(callGuid))
            {
                // error handling
                this._logger.LogMessage(Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                    "No calls with the ID " + callGuid + " in the call list.");
                return false;
            }

            // call platform specific handler
            this._platformSpecificController.CallAction = CallAction.Decline_Incoming;
            var incomingCall = Calls[callGuid];
            incomingCall.CallState = CallState.Declined;
            var patientDeviceUserType = DeviceUserType.Patient;
            var providerDeviceUserType = DeviceUserType.Provider;

            var target = incomingCall.Target;
            var source = incomingCall.Source;

            // call service 
            var connectionResponse = new CallResponse
            {
                ConversationId = incomingCall.Id,
                CallResponseCode = CallResponseCode.Declined,
                SourceId = CurrentDevice.Id,
                SourcePlatform = incomingCall.TargetPlatform,
                UserName = source,
                PatientId = target,
                TargetPlatform = incomingCall.SourcePlatform,
                SourceMessageId = incomingCall.TargetMessageId,
                TargetMessageId = incomingCall.SourceMessageId,
                IsFromPatient = true,
                Timezone = GetTimeZoneAbbreviation(),
                TargetUserType = patientDeviceUserType.ToString(),
                SourceUserType = providerDeviceUserType.ToString(),
                IsProviderDebugMode =  incomingCall.IsProviderDebugMode,
                IsPatientDebugMode = incomingCall.IsPatientDebugMode,
            };

            if (!isFromSystem)
            {
                // Disconnect runs before the data is cleared, while the call is still reachable
                // through Calls.
                incomingCall.Disconnect(CallResponseCode.Declined);
            }

            // clear the data
            Calls.Clear();
            CurrentCall = null;
            // IsFirstNavigation is assigned through the type name, so it is a static flag shared
            // by every InProgressCallViewModel instance.
            InProgressCallViewModel.IsFirstNavigation = true;
            var result = await this._serviceCall.RespondToIncomingCall(connectionResponse);
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                $"Call ID {callGuid} rejection result: {result}.");
            // Clears the whole screenStateFlags set through the platform delegate once the call
            // data is gone and the service has been told.
            this._platformSpecificController.ClearScreenStateFlags.Invoke(screenStateFlags);
            return true;
        }

        /// <summary>
        /// Puts an incoming call on hold as call waiting. The response sets only ConversationId and
        /// SourceId and leaves its other fields at their defaults. After the request, the call is
        /// held unless isFromSystem, then only its own entry is removed from Calls and CurrentCall
        /// is cleared.
        /// </summary>
        public async Task<bool> IncomingCallWaiting(string callGuid, bool isFromSystem = false)
        {
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                "Incoming call ID " + callGuid + " waiting.");
            // check for  validity
            if (!Calls.ContainsKey(callGuid))
            {
                // error handling
                this._logger.LogMessage(Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                    "No calls with the ID " + callGuid + " in the call list.");
                return false;
            }

            // modify call state
            var call = Calls[callGuid];
            call.CallState = CallState.OnHold;

            // service update
            var connectionResponse = new CallResponse
            {
                ConversationId = call.Id,
                SourceId = CurrentDevice.Id
            };

            var result = await this._serviceCall.RespondToIncomingCall(connectionResponse);

            if (!isFromSystem)
            {
                // Hold runs after the service request here, whereas the reject handler disconnects
                // before its request.
                call.Hold();
            }

            // clear data
            Calls.Remove(call.Id);
            CurrentCall = null;
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                $"Call ID {callGuid} waiting result: {result}.");
            return result == HttpStatusCode.OK;
        }

        /// <summary>
        /// Reports Busy for an incoming call that is passed in directly, so the call needs no entry
        /// in Calls. This method neither reads nor changes Calls or CurrentCall; it only sets the
        /// call's state to Busy before sending the response.
        /// </summary>
        public async Task<bool> IncomingCallBusy(ICall busyCall)
        {
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                "Incoming call ID " + busyCall.Id + " busy.");
            // service update
            var patientDeviceUserType = DeviceUserType.Patient;
            var providerDeviceUserType = DeviceUserType.Provider;
            var target = busyCall.Target;
            var source = busyCall.Source;

            // modify call state
            busyCall.CallState = CallState.Busy;
            var connectionResponse = new CallResponse
            {
                ConversationId = busyCall.Id,
                CallResponseCode = CallResponseCode.Busy,
                SourceId = CurrentDevice.Id,
                SourcePlatform = busyCall.TargetPlatform,
                UserName = source,
                PatientId = target,
                TargetPlatform = busyCall.SourcePlatform,
                SourceMessageId = busyCall.TargetMessageId,
                TargetMessageId = busyCall.SourceMessageId,
                IsFromPatient = true,
                Timezone = GetTimeZoneAbbreviation(),
                TargetUserType = patientDeviceUserType.ToString(),
                SourceUserType = providerDeviceUserType.ToString(),
                IsProviderDebugMode =  busyCall.IsProviderDebugMode,
                IsPatientDebugMode =  busyCall.IsPatientDebugMode,};

            var result = await this._serviceCall.RespondToIncomingCall(connectionResponse);
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                $"Call ID {busyCall.Id} busy result: { result}.");
            return result == HttpStatusCode.OK;
        }

        /// <summary>
        /// Reports that an incoming call was not answered. The local state becomes
        /// RingingOnOtherEnd while the response carries NoAnswer, and CallAction reuses
        /// Decline_Incoming. Here the call is disconnected with NoAnswer even when isFromSystem is
        /// set, and then Calls and CurrentCall are cleared before the service is told.
        /// </summary>
        public async Task<bool> IncomingCallNoAnswer(string callGuid, bool isFromSystem = false)
        {
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                "Incoming call ID " + callGuid + " no answer.");
            // check for  validity
            if (!Calls.ContainsKey(callGuid))
            {
                // error handling
                this._logger.LogMessage(Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                    "No calls with the ID " + callGuid + " in the call list.");
                return false;
            }

            // call platform specific handler
            this._platformSpecificController.CallAction = CallAction.Decline_Incoming;
            var incomingCall = Calls[callGuid];

            var patientDeviceUserType = DeviceUserType.Patient;
            var providerDeviceUserType = DeviceUserType.Provider;

            // modify call state
            incomingCall.CallState = CallState.RingingOnOtherEnd;
            var target = incomingCall.Target;
            var source = incomingCall.Source;


            // call service
            var connectionResponse = new CallResponse
            {
                ConversationId = incomingCall.Id,
                CallResponseCode = CallResponseCode.NoAnswer,
                SourceId = CurrentDevice.Id,
                SourcePlatform = incomingCall.TargetPlatform,
                UserName = source,
                PatientId = target,
                TargetPlatform = incomingCall.SourcePlatform,
                SourceMessageId = incomingCall.TargetMessageId,
                TargetMessageId = incomingCall.SourceMessageId,
                IsFromPatient = true,
                Timezone = GetTimeZoneAbbreviation(),
                TargetUserType = patientDeviceUserType.ToString(),
                SourceUserType = providerDeviceUserType.ToString(),
                IsProviderDebugMode =  incomingCall.IsProviderDebugMode,
                IsPatientDebugMode =  incomingCall.IsPatientDebugMode,
            };

            incomingCall.Disconnect(CallResponseCode.NoAnswer);
            // clear data
            Calls.Clear();
            CurrentCall = null;
            var result = await this._serviceCall.RespondToIncomingCall(connectionResponse);
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                $"Call ID {callGuid} no answer update result: {result}.");
            return result == HttpStatusCode.OK;
        }

        /// <summary>
        /// Holds a call and mutes it. Unless isFromSystem, the call's own Hold runs; then the
        /// camera and microphone flags are saved and both are set to false. No service message is
        /// sent.
        /// </summary>
        public bool SetCallOnHold(string callGuid, bool isFromSystem = false)
        {
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                "Setting call ID " + callGuid + " on hold.");
            // check for  validity
            if (!Calls.ContainsKey(callGuid))
            {
                // error handling
                this._logger.LogMessage(Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                    "No calls with the ID " + callGuid + " in the call list.");
                return false;
            }

            var call = Calls[callGuid];

            // invoke vidyo api
            if (!isFromSystem)
            {
                call.Hold();
            }

            // For example, with the camera on and the microphone off, the backup is (true, false).
            // The two assignments below then call SetCameraPrivacy(true) once and skip the
            // microphone, whose flag is already false.
            this._callStateBackup = new Tuple<bool, bool>(IsCameraOn, IsMicrophoneOn);
            this.IsMicrophoneOn = false;
            this.IsCameraOn = false;
            return true;
        }

        /// <summary>
        /// This is only valid after SetCallOnHold on the same call. Unless isFromSystem is set, it
        /// takes the call off hold through Unhold.
        /// </summary>
        public bool RemoveCallFromHold(string callGuid, bool isFromSystem = false)
        {
            this._logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                "Setting call ID " + callGuid + " on hold.");
            // check for  validity
            if (!Calls.ContainsKey(callGuid))
            {
                // error handling
                this._logger.LogMessage(Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(CallManager),
                    "No calls with the ID " + callGuid + " in the call list.");
                return false;
            }

            var call = Calls[callGuid];

            // invoke vidyo api
            if (!isFromSystem)
            {
                call.Unhold();
            }

            // Restoring through the setters undoes only what the hold changed. For a backup of
            // (true, false), the camera setter calls SetCameraPrivacy(false) and the microphone
            // setter does nothing.
            IsCameraOn = this._callStateBackup.Item1;
            IsMicrophoneOn = this._callStateBackup.Item2;
            this._callStateBackup = null;
            return true;
        }

        /// <summary>
        /// The three privacy helpers forward a flag to the video controller; the property setters
        /// above are their only callers here.
        /// </summary>
        private void SetCameraPrivacy(bool isPrivate)
        {
            _vidyoController.SetCameraPrivacy(isPrivate);
        }

        private void SetMicrophonePrivacy(bool isPrivate)
        {
            _vidyoController.SetMicrophonePrivacy(isPrivate);
        }

        private void SetSpeakerPrivacy(bool isPrivate)
        {
            _vidyoController.SetSpeakerPrivacy(isPrivate);
        }

        /// <summary>
        /// The rendering refresh is delegated to OnOrientationChange on the video controller; no
        /// state in this class changes.
        /// </summary>
        public void RefreshCameraRendererUI()
        {
            this._vidyoController.OnOrientationChange();
        }

        /// <summary>
        /// Switching cameras goes through CycleCamera on the video controller and leaves IsCameraOn
        /// unchanged.
        /// </summary>
        public void SwitchCamera()
        {
            this._vidyoController.CycleCamera();
        }

        #endregion
    }
}
