/*
 * Names the kinds of notification message about connection requests and their replies; the zero
 * default is NewConnectionRequest, not a neutral value.
 */
namespace DraneTro.Common.DataModel
{
    public enum NotificationMessageType
    {
        NewConnectionRequest,
        ConnectionRequestAccepted,
        ConnectionRequestRejected,
        ConnectionRequestWaiting,
        ConnectionRequestBusy,
        ConnectionRequestNoAnswer,
        ConnectionDisconnected,
        ConnectionRequestReceived
    }
}
