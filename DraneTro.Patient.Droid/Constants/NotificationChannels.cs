/*
 * Notification channel ids; TelecomConnection posts its incoming-call notification on
 * INCOMING_CALLS.
 */
using DraneTro.Common.Business.Constants;

namespace DraneTro.Patient.Droid.Constants
{
    internal static class NotificationChannels
    {
        public const string INCOMING_CALLS = "Landmark_ICalls"; 
        public const string INCOMING_MESSAGES = "Landmark_IMs"; 
    }
}
