/*
 * Names call events and user actions, from answering and holding to ending and missed-call
 * outcomes, with None as the zero default.
 */
namespace DraneTro.Common.DataModel
{
    public enum CallAction
    {
        None,
        Answer_Incoming,
        Decline_Incoming,
        Disconnect_Ongoing,
        Hold,
        Unhold,
        Silence,
        Ring,
        Ended,
        MissedUnknown,
        MissedIgnored,
        MissedTimeout
    }
}
