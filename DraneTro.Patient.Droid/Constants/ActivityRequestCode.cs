/*
 * Distinct request codes for the receiver's ringing and answer activity pending intents.
 */
namespace DraneTro.Patient.Droid.Constants
{
    internal enum ActivityRequestCode
    {
        IncomingCallRingingIntent,
        IncomingCallAnswerIntent
    }
}
