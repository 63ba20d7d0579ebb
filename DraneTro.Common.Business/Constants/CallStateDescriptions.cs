/*
 * Maps each call state to a status line shown during a call, in two tables: one worded for the
 * provider side and one for the patient side. Both tables hold the same thirteen states. Several
 * patient entries carry a composite-format {0} slot for the other party's name, while the provider
 * table has none. Reading a state through the indexer that neither table lists throws
 * KeyNotFoundException, and TryGetValue avoids that. readonly fixes only the field reference, so
 * entries can still be added or replaced at run time.
 */
using DraneTro.Common.DataModel;
using System.Collections.Generic;

namespace DraneTro.Common.Business.Constants
{
    public static class CallStateDescriptions
    {
        /// <summary>
        /// Provider texts have no placeholders and can be shown exactly as stored.
        /// </summary>
        public static readonly Dictionary<CallState, string> ProviderCallStateDescriptions = new Dictionary<CallState, string>
        {
            {CallState.None, "Unknown."},
            {CallState.Requested, "Calling..."},
            {CallState.RingingOnOtherEnd, "Ringing..."},
            {CallState.Declined, "Declined your call request."},
            {CallState.Busy, "Patient is busy with other call.."},
            {CallState.Accepted, "Connected"},
            {CallState.Failed, "Connection failed. Please retry."},
            {CallState.NoAnswer, "No Answer. Please try later."},
            {CallState.Ongoing, "Call in progress."},
            {CallState.OnHold, "You have been put on hold. Please wait."},
            {CallState.Waiting, "Waiting..."},
            {CallState.Disconnecting, "Disconnecting call..."},
            {CallState.Disconnected, "Call disconnected."}
        };

        /// <summary>
        /// Entries with {0} need string.Format with one argument; for example, Busy formatted with
        /// "Clinic" gives "Clinic is busy with another call." Entries without {0} pass through
        /// Format unchanged.
        /// </summary>
        public static readonly Dictionary<CallState, string> PatientCallStateDescriptions = new Dictionary<CallState, string>
        {
            {CallState.None, "Unknown."},
            {CallState.Requested, "Connecting to {0}."},
            {CallState.RingingOnOtherEnd, "{0}'s phone is ringing."},
            {CallState.Declined, "{0} has declined your call request."},
            {CallState.Busy, "{0} is busy with another call."},
            {CallState.Accepted, "Connected to {0}"},
            {CallState.Failed, "Connection failed. Please wait for connection request."},
            {CallState.NoAnswer, "No Answer. Please try later."},
            {CallState.Ongoing, "Call in progress."},
            {CallState.OnHold, "You have been put on hold. Please wait."},
            { CallState.Waiting, "{0} is on another. Please wait." },
            {CallState.Disconnecting, "Disconnecting call..."},
            {CallState.Disconnected, "Call disconnected."}
        };
    }
}
