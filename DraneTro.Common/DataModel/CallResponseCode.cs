/*
 * Lists outcomes reported in reply to a call request; Accepted is the zero default.
 */
namespace DraneTro.Common.DataModel
{
    public enum CallResponseCode
    {
        Accepted,
        Declined,
        Busy,
        NoAnswer,
        HangUp,
        Failed,
        RingingOnOtherEnd,
        RejectedByOtherDevice
    }
}
