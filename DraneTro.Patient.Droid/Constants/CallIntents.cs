/*
 * Broadcast action names for call events. TelecomConnection sends all six, while
 * IncomingCallBroadcastReceiver filters for and handles only ringing, answer and decline.
 */
namespace DraneTro.Patient.Droid.Constants
{
    internal static class CallIntents
    {
        public const string IncomingCallRingingIntent = "com.dranetro.patient.INCOMING_CALL_RINGING";
        public const string IncomingCallAnswerIntent = "com.dranetro.patient.INCOMING_CALL_ANSWER";
        public const string IncomingCallDeclineIntent = "com.dranetro.patient.INCOMING_CALL_DECLINE";
        /// <summary>
        /// Only ever sent as a fill-in to the decline pending intent, whose action takes
        /// precedence.
        /// </summary>
        public const string IncomingCallDisconnectIntent = "com.dranetro.patient.INCOMING_CALL_DISCONNECT";
        public const string IncomingCallPutOnHoldIntent = "com.dranetro.patient.INCOMING_CALL_PUTONHOLD";
        public const string IncomingCallRemoveFromHoldIntent = "com.dranetro.patient.INCOMING_CALL_REMOVEFROMHOLD";
    }
}
