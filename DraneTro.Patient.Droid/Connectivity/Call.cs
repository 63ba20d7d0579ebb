/*
 * Holds the state of one call on the Android side and reports changes to listeners through
 * INotifyPropertyChanged. The ICall methods each move the call to one CallState value through the
 * CallState setter, which raises PropertyChanged only when the value really changes. Disconnect
 * first turns a CallResponseCode into a CallState with a switch. Most other properties are plain
 * data set by callers and raise no events.
 */
using DraneTro.Common.DataModel.Models;
using DraneTro.Common.DataModel;
using DraneTro.Common.Business.Interfaces;

using System.ComponentModel;

namespace DraneTro.Patient.Droid.Connectivity
{
    class Call : ICall, INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by the constructor taking a TelecomConnection; it stays null when the call is
        /// built from an id or with no arguments.
        /// </summary>
        readonly TelecomConnection _telecomConnection;

        /// <summary>
        /// Backing field for CallState; it holds the enum's default value until a state method or
        /// the setter changes it.
        /// </summary>
        CallState _callState;
        bool isConnected;

        public Call(TelecomConnection telecomConnection)
        {
            _telecomConnection = telecomConnection;
            // The call takes its Id from the connection, so both carry the same identifier from
            // the start.
            Id = telecomConnection.Id;
        }

        public Call(string id)
        {
            Id = id;
        }

        public Call()
        {
        }

        public string Id { get; set; }

        public string Source { get; set; }

        public string Destination { get; set; }

        public bool IsSource { get; set; }

        public bool HasVideo { get; set; }

        public CallState CallState
        {
            get { return _callState; }
            set
            {
                // Equal values are dropped here, so calling Hold twice in a row raises
                // PropertyChanged only once.
                if (value != _callState)
                {
                    _callState = value;
                    // CallerMemberName fills in "CallState" as the property name, since no name is
                    // passed.
                    OnPropertyChanged();
                }
            }
        }

        public string OtherEndName { get; set; }

        public string VideoToken { get; set; }

        public string Target { get; set; }

        public string SourcePlatform { get; set; }

        public string TargetPlatform { get; set; }

        public string RemoteNotificationId { get; set; }

        public Device DeviceDetails { get; set; }

        public string TargetMessageId { get; set; }

        public string SourceMessageId { get; set; }

        public bool? IsPatientDebugMode { get; set; }

        public bool? IsProviderDebugMode { get; set; }

        public bool IsConnected
        {
            get
            {
                return isConnected;
            }
            set
            {
                isConnected = value;
                // Unlike CallState, this setter raises PropertyChanged on every assignment, even
                // when the value is unchanged.
                OnPropertyChanged(nameof(IsConnected));
            }
        }

        #region ICall implementation

        public void Answer()
        {
            CallState = CallState.Accepted;
        }

        public void Dialing()
        {
            CallState = CallState.Requested;
        }

        public void RingingOnOtherEnd()
        {
            CallState = CallState.RingingOnOtherEnd;
        }

        public void Disconnect(CallResponseCode callResponseCode)
        {
            // The mapped state goes through the CallState setter, so Disconnect(HangUp) on a call
            // already Disconnected raises no event.
            CallState = GetConnectionStateFromConnectionResponse(callResponseCode);
        }

        CallState GetConnectionStateFromConnectionResponse(CallResponseCode callResponseCode)
        {
            switch (callResponseCode)
            {
                // This response code leaves the call reported as Accepted instead of ending it,
                // so listeners already in Accepted see no change.
                case CallResponseCode.Accepted:
                    return CallState.Accepted;
                case CallResponseCode.Failed:
                    return CallState.Failed;
                case CallResponseCode.NoAnswer:
                    return CallState.NoAnswer;
                case CallResponseCode.Declined:
                    return CallState.Declined;
                case CallResponseCode.HangUp:
                    return CallState.Disconnected;
                default:
                    // Any response code not listed above ends up Disconnected, the same as HangUp.
                    return CallState.Disconnected;
            }
        }

        /// <summary>
        /// Maps a response code to an Android Telecom disconnect cause; Accepted and any code not
        /// listed fall through to Unknown.
        /// </summary>
        Android.Telecom.Causes GetDisconnectCauseFromConnectionResponse(CallResponseCode callResponseCode)
        {
            switch (callResponseCode)
            {
                case CallResponseCode.Failed:
                    return Android.Telecom.Causes.Rejected;
                case CallResponseCode.NoAnswer:
                    return Android.Telecom.Causes.Busy;
                case CallResponseCode.Declined:
                    return Android.Telecom.Causes.Missed;
                case CallResponseCode.HangUp:
                    return Android.Telecom.Causes.Local;
                default:
                    return Android.Telecom.Causes.Unknown;
            }
        }

        public void Hold()
        {
            CallState = CallState.OnHold;
        }

        public void Unhold()
        {
            // Resuming goes to Ongoing, not Accepted, so listeners can tell a resumed call from a
            // newly answered one.
            CallState = CallState.Ongoing;
        }

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name; when no handler is attached, the
        /// null-conditional call does nothing.
        /// </summary>
        public virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
