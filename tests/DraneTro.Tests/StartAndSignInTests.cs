/*
 * These tests check how the app starts and signs a patient in. The first screen follows the stored
 * state: terms, login or appointments. The login rejects bad ids before asking the backend for a
 * one-time code, and the code screen checks length and value before opening the appointments.
 * `AskForACode` gets a test from the login screen to the code screen, and `Digits` splits a code
 * across the code screen's six fields.
 */
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.Business.ViewModels;
using DraneTro.Common.DataModel.Models;
using DraneTro.Patient.Droid;
using DraneTro.Patient.MobileUI.Views;
using Xunit;

namespace DraneTro.Tests
{
    public class StartAndSignInTests
    {
        [Fact]
        public async Task TheStartScreenFollowsTheStoredState()
        {
            // With the terms not yet agreed to, the app opens on the terms page, whatever else is
            // stored.
            Phone.Open(hasAgreedToTerms: false);
            Assert.IsType<TermsView>(Phone.Screen);

            // Tapping a message notification opens the app with the message's data as extras.
            var closedApp = Xamarin.Forms.Application.Current;
            // Back closes the app. The test then waits until a new `Application` instance exists,
            // which shows the intent from the notification relaunched the app rather than reusing
            // it.
            Emulator.PressBack();
            var intent = new Intent(Intent.ActionMain).SetClass(Application.Context, typeof(MainActivity)).PutExtra("MessageType", "1");
            PendingIntent.GetActivity(Application.Context, 0, intent, 0).Send();
            await Phone.Until(() => Xamarin.Forms.Application.Current != closedApp && Phone.Screen is TermsView, "the app opened from the notification");

            // Once the terms are agreed to, a stored login id without an authentication id still
            // opens the login page.
            Phone.Open(loginId: "1001");
            Assert.IsType<PatientLoginView>(Phone.Screen);

            // A non-empty authentication id also sets `IsOTPAuthenticated` in `Phone.Open`, so the
            // app goes straight to the home page.
            Phone.Open(loginId: "1001", authenticationId: "stored");
            Assert.IsType<PatientHomeView>(Phone.Screen);
        }

        [Fact]
        public async Task AgreeingToTheTermsLeadsToLogin()
        {
            Phone.Open(hasAgreedToTerms: false);

            Phone.Press(((TermsViewModel)Phone.Screen.BindingContext).AgreeCommand);

            await Phone.Until(() => Phone.Screen is PatientLoginView, "the login screen");
            // Agreeing is stored, so later opens skip the terms page.
            Assert.True(Phone.Resolve<IPlatformSpecificHelper>().HasAgreedToTerms);
        }

        [Fact]
        public async Task LoginChecksTheIdThenAsksTheBackendForACode()
        {
            Phone.Open();
            var login = (PatientLoginViewModel)Phone.Screen.BindingContext;

            // Three bad ids in turn each raise their own alert and keep the login page: an empty
            // id, one containing a letter, and a well-formed id the backend does not know.
            login.LoginId = "";
            Phone.Press(login.LoginCommand);
            await Phone.UntilAlert("Please Enter Login Details");
            login.LoginId = "10a1";
            Phone.Press(login.LoginCommand);
            await Phone.UntilAlert("Patient ID is not valid");
            login.LoginId = "4242";
            Phone.Press(login.LoginCommand);
            await Phone.UntilAlert("Patient not registered");
            Assert.IsType<PatientLoginView>(Phone.Screen);

            await AskForACode(login);
            // Asking for a code makes the backend store one for the patient.
            Assert.True(Backend.Store.Codes.ContainsKey("1001"));
        }

        [Fact]
        public async Task TheCodeIsCheckedThenOpensTheAppointments()
        {
            Phone.Open();
            var otp = await AskForACode((PatientLoginViewModel)Phone.Screen.BindingContext);
            var code = Backend.Store.Codes["1001"];

            // Only one of six fields is filled, so the length check fails before the code is
            // compared.
            otp.PatientOTPValues = new PatientOtpValues { FirstOTPValue = code.Substring(0, 1) };
            Phone.Press(otp.OTPVerifyCommand);
            await Phone.UntilAlert("Please enter 6 digit OTP");
            // This picks a six-digit code that always differs from the real one. If the real code
            // were 000000, 111111 is used instead.
            otp.PatientOTPValues = Digits(code == "000000" ? "111111" : "000000");
            Phone.Press(otp.OTPVerifyCommand);
            await Phone.UntilAlert("Invalid OTP. Please check the code and try again.");
            otp.PatientOTPValues = Digits(code);
            Phone.Press(otp.OTPVerifyCommand);

            await Phone.Until(() => Phone.Screen is PatientHomeView, "the appointments");
            // A correct code stores both the authenticated flag and the login id.
            Assert.True(Phone.Resolve<IPlatformSpecificHelper>().IsOTPAuthenticated);
            Assert.Equal("1001", Phone.Resolve<IPlatformSpecificHelper>().LoginId);
        }

        private static async Task<PatientOTPVerificationViewModel> AskForACode(PatientLoginViewModel login)
        {
            // Patient 1001 is registered, so the login command moves on to the code screen.
            login.LoginId = "1001";
            Phone.Press(login.LoginCommand);
            await Phone.Until(() => Phone.Screen is PatientOtpVerificationView, "the OTP screen");
            return (PatientOTPVerificationViewModel)Phone.Screen.BindingContext;
        }

        private static PatientOtpValues Digits(string code)
        {
            // Each field takes one character of the code. `Substring` throws if the code is
            // shorter than six characters.
            return new PatientOtpValues
            {
                FirstOTPValue = code.Substring(0, 1),
                SecondOTPValue = code.Substring(1, 1),
                ThirdOTPValue = code.Substring(2, 1),
                FourthOTPValue = code.Substring(3, 1),
                FifthOTPValue = code.Substring(4, 1),
                SixthOTPValue = code.Substring(5, 1)
            };
        }
    }
}
