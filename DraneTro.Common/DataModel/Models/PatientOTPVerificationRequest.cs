/*
 * Carries a patient's numeric id and OTP code for verification, along with the device's platform
 * and messaging identifiers; IsDebugMode is nullable and may be left unset.
 */
namespace DraneTro.Common.DataModel.Models
{
    public class PatientOTPVerificationRequest
    {
        #region Properties

        public long PatientId { get; set; }

        public string OtpCode { get; set; }

        public string Platform { get; set; }

        public string VoipMessagingId { get; set; }

        public string RemoteNotificationId { get; set; }

        public bool? IsDebugMode { get; set; }

        #endregion
    }
}
