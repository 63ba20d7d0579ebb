/*
 * Describes one call: the identifiers, platforms and message IDs of both ends, device details,
 * video token, current CallState and connection flags. The methods move the call through its
 * steps: dialing, ringing, answer, hold and unhold, and disconnect with a response code. Through
 * INotifyPropertyChanged, views can watch state changes. Id is read-only; every other property is
 * settable.
 */
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using System.ComponentModel;

namespace DraneTro.Common.Business.Interfaces
{
    public interface ICall : INotifyPropertyChanged
    {
        string Id { get; }
        string Source { get; set; }
        string Target { get; set; }
        string TargetMessageId { get; set; }
        string SourcePlatform { get; set; }
        string SourceMessageId { get; set; }
        string TargetPlatform { get; set; }
        string RemoteNotificationId { get; set; }
        Device DeviceDetails { get; set; }
        string VideoToken { get; set; }
        string Destination { get; set; }
        bool HasVideo { get; set; }
        CallState CallState { get; set; }
        string OtherEndName { get; set; }
        bool IsSource { get; set; }
        /// <summary>
        /// Nullable, so null stands apart from an explicit false for both debug-mode flags.
        /// </summary>
        bool? IsPatientDebugMode { get; set; }
        bool? IsProviderDebugMode { get; set; }
        bool IsConnected { get; set; }
        void Answer();

        void Dialing();

        void RingingOnOtherEnd();

        void Disconnect(CallResponseCode disconnectCause);

        void Hold();

        void Unhold();
    }
}
