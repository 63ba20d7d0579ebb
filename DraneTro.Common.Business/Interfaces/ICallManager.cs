/*
 * Coordinates calls: it keeps a string-keyed set of ICall objects and a current call, the
 * microphone, camera and speaker toggles, and device details and state. Starting, answering and
 * ending calls run asynchronously, and most methods pick the call by a callGuid string. Hold and
 * unhold return bool directly rather than a Task. Many operations take an isFromSystem flag that
 * defaults to false. IncomingCallBusy takes the ICall object itself instead of a guid.
 */
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DraneTro.Common.Business.Interfaces
{
    public interface ICallManager
    {
        IDictionary<string, ICall> Calls { get; }
        bool IsMicrophoneOn { get; set; }
        bool IsCameraOn { get; set; }
        bool IsSpeakerOn { get; set; }
        string TargetMessagingID { get; set; }
        ICall CurrentCall { get; set; }
        Device DeviceDetails { get; set; }
        DeviceState DeviceState { get; set; }
        /// <summary>
        /// The optional string parameters default to empty strings, not null, so code that skips
        /// them still gets non-null values.
        /// </summary>
        Task<ICall> StartCall(string destinationId, string destinationName, string remoteNotificationId, string providerName, bool isFromSystem = false, string sourceMessageId = "", string targetMessageId = "", string targetPlatform = "", string userName = "", bool isDebugMode = false);

        /// <summary>
        /// isFromPatient is a second, separate flag beside isFromSystem, and both default to false.
        /// </summary>
        Task<bool> DisconnectCall(string callGuid, bool isFromSystem = false, bool isFromPatient=false);

        bool SetCallOnHold(string callGuid, bool isFromSystem = false);

        bool RemoveCallFromHold(string callGuid, bool isFromSystem = false);

        /// <summary>
        /// Reports a CallResponseCode for an outgoing call picked by guid, and returns no result.
        /// </summary>
        Task UpdateOutgoingCallStatus(string callGuid, CallResponseCode connectionResponse);

        /// <summary>
        /// targetPlatform and sourcePlatform are both strings; pass them by name so they cannot be
        /// swapped unnoticed.
        /// </summary>
        Task<bool> IncomingCallAnswer(string callGuid, string targetPlatform, string sourcePlatform, string sourceMessagingId);

        Task<bool> IncomingCallBusy(ICall call);

        Task<bool> IncomingCallNoAnswer(string callGuid, bool isFromSystem = false);

        Task<bool> IncomingCallReject(string callGuid, bool isFromSystem = false);

        Task<bool> IncomingCallWaiting(string callGuid, bool isFromSystem = false);

        Task<bool> IncomingCallRinging(string callGuid, bool isFromSystem = false);

        void RefreshCameraRendererUI();

        void SwitchCamera();
    }
}
