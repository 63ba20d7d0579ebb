/*
 * Holds process-wide static flags for call, ringtone, wake and incoming-page state, the log folder
 * and module names used in log entries, and a digits-only check.
 */
using System.Text.RegularExpressions;

namespace DraneTro.Common.Business.Helpers
{
    public static class Constants
    {
        public static bool IS_CALL_ANSWERED = false;

        public const string LOG_FOLDER_NAME = "logs";

        public static readonly string MODULE_NAME = typeof(Constants).Module.Name;

        public static bool IsVideoCallingFromNotificationAnswered { get; set; }

        public static bool IsApplicationAwake { get; set; }

        public static bool IsRingtonePlaying { get; set; }

        public static bool IsIncomingCallPageAppeared { get; set; }

        public static bool NumericValidationCheck(string value)
        {
            bool isAllow = false;
            // Needs one or more digits, so "" and "12a" give false; IsMatch throws on null, and
            // because $ also matches before a final newline, "12\n" passes.
            Regex regex = new Regex(@"^\d+$");
            if(regex.IsMatch(value))
            {
                isAllow = true;
            }
            return isAllow;
        }
    }
}
