using DraneTro.Common.DataModel.Models;
using DraneTro.Common.DataModel;
using DraneTro.Common.Business.Interfaces;

using System.ComponentModel;

namespace DraneTro.Patient.Droid.Connectivity
{
    /// <summary>
    /// Each ICall method here only changes CallState; listeners observe the call through
    /// PropertyChanged.
    /// </summary>
    class Call : ICall, INotifyPropertyChanged
    {
        /// <summary>
        /// Only the TelecomConnection constructor sets this; the other two constructors leave it
        /// null.
        /// </summary>
        readonly TelecomConnection _telecomConnection;

        CallState _callState;
        bool isConnected;

        public Call(TelecomConnection telecomConnection)
        {
            _telecomConnection = telecomConnection;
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
                // Notifies only on an actual change, so repeated Hold() or Answer() calls raise a
                // single event.
                if (value != _callState)
                {
                    _callState = value;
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

        public Device DeviceDetals { get; set; }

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
                // Unlike CallState, this notifies on every set, even when the value is unchanged.
                isConnected = value;
                OnPropertyChanged(nameof(IsConnected));
            }
        }

        #region ICall implementation

        public void Answer()
        {
            CallState = CallState.Connected;
        }

        public void Dialing()
        {
            CallState = CallState.Dialing;
        }

        public void RingingOnOtherEnd()
        {
            CallState = CallState.RingingOnOtherEnd;
        }

        public void Disconnect(CallResponseCode callResponseCode)
        {
            CallState = GetConnectionStateFromConnectionResponse(callResponseCode);
        }

        CallState GetConnectionStateFromConnectionResponse(CallResponseCode callResponseCode)
        {
            switch (callResponseCode)
            {
                // This response code leaves the call reported as Connected instead of ending it,
                // so listeners already in Connected see no change.
                case CallResponseCode.DisconnectedForMakingRequest:
                    return CallState.Connected;
                case CallResponseCode.RequestTimeOut:
                    return CallState.Failed;
                case CallResponseCode.OtherEndTimedOut:
                    return CallState.OtherEndTimedOut;
                case CallResponseCode.OtherEndRejected:
                    return CallState.OtherEndRejected;
                case CallResponseCode.OtherEndDisconnected:
                    return CallState.Cancelled;
                // Any response code not listed here ends in the plain Disconnected state.
                default:
                    return CallState.Disconnected;
            }
        }

        Android.Telecom.Causes GetDisconnectCauseFromConnectionResponse(CallResponseCode callResponseCode)
        {
            switch (callResponseCode)
            {
                case CallResponseCode.RequestTimeOut:
                    return Android.Telecom.Causes.Rejected;
                case CallResponseCode.OtherEndTimedOut:
                    return Android.Telecom.Causes.Busy;
                case CallResponseCode.OtherEndRejected:
                    return Android.Telecom.Causes.Missed;
                case CallResponseCode.OtherEndDisconnected:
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
            // Resuming goes to Resumed, not Connected, so listeners can tell a resumed call from a
            // newly answered one.
            CallState = CallState.Resumed;
        }

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters can call this without
        /// arguments.
        /// </summary>
        public virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
