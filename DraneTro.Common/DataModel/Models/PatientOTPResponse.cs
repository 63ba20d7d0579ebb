/*
 * Carries the outcome of a patient OTP check: a success flag, response text and an authentication
 * id.
 */
namespace DraneTro.Common.DataModel.Models
{
    public class PatientOTPResponse
    {
        #region Properties

        public bool IsAuthenticated { get; set; }

        public string AuthenticationResponseText { get; set; }

        public string AuthenticationId { get; set; }

        #endregion

    }
}
