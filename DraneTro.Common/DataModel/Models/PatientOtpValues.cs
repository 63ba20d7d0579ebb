/*
 * Holds six separate OTP entries as strings, first through sixth, one per position; nothing here
 * joins or validates them.
 */
namespace DraneTro.Common.DataModel.Models
{
    public class PatientOtpValues
    {
        #region Properties

        public string FirstOTPValue { get; set; }

        public string SecondOTPValue { get; set; }

        public string ThirdOTPValue { get; set; }

        public string FourthOTPValue { get; set; }

        public string FifthOTPValue { get; set; }

        public string SixthOTPValue { get; set; }

        #endregion
    }
}
