/*
 * Names the states a call can be in, from requested and ringing through ongoing or on hold to
 * disconnected or failed.
 */
namespace DraneTro.Common.DataModel
{
    public enum CallState
    {
        None,
        Requested,
        RingingOnOtherEnd,
        Accepted,
        Declined,
        Waiting,
        Busy,
        NoAnswer,
        Ongoing,
        OnHold,
        Disconnecting,
        Disconnected,
        Failed
    }
}
