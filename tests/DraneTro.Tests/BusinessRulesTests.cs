using System.Linq;
using System.Threading.Tasks;
using DraneTro.Common.Business.ViewModels;
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using Unity;
using Xunit;

namespace DraneTro.Tests
{
    public class CallManagerRulesTests
    {
        private readonly Doubles _doubles = new Doubles();

        [Fact]
        public async Task UnknownCallIdsChangeNothingAndReachNoBackend()
        {
            var callManager = _doubles.CallManager;

            Assert.True(await callManager.DisconnectCall("unknown"));
            Assert.False(await callManager.IncomingCallAnswer("unknown", "", "", ""));
            Assert.False(await callManager.IncomingCallReject("unknown"));
            Assert.False(await callManager.IncomingCallRinging("unknown"));
            Assert.False(await callManager.IncomingCallNoAnswer("unknown"));
            Assert.False(await callManager.IncomingCallWaiting("unknown"));
            Assert.False(callManager.SetCallOnHold("unknown"));
            Assert.False(callManager.RemoveCallFromHold("unknown"));
            await callManager.UpdateOutgoingCallStatus("unknown", CallResponseCode.Accepted);

            Assert.Empty(_doubles.Server.Responses);
            Assert.Empty(_doubles.Vidyo.Calls);
        }

        [Fact]
        public void HoldThenResumeRestoresCameraAndMicrophone()
        {
            var callManager = _doubles.CallManager;
            var call = _doubles.AddCall("call-1");
            callManager.IsCameraOn = true;

            Assert.True(callManager.SetCallOnHold("call-1"));
            Assert.False(callManager.IsCameraOn);
            Assert.Equal(CallState.OnHold, call.CallState);

            Assert.True(callManager.RemoveCallFromHold("call-1"));
            Assert.True(callManager.IsCameraOn);
            Assert.False(callManager.IsMicrophoneOn);
            Assert.Equal(CallState.Ongoing, call.CallState);
            Assert.Equal(new[] { "camera privacy False", "camera privacy True", "camera privacy False" }, _doubles.Vidyo.Calls);
        }

        [Fact]
        public void SwitchingOnSendsPrivacyOffAndOnlyOnAChange()
        {
            var callManager = _doubles.CallManager;

            callManager.IsMicrophoneOn = true;
            callManager.IsMicrophoneOn = true;
            callManager.IsSpeakerOn = true;
            callManager.IsSpeakerOn = false;

            Assert.Equal(new[] { "microphone privacy False", "speaker privacy False", "speaker privacy True" }, _doubles.Vidyo.Calls);
        }

        [Theory]
        [InlineData(CallResponseCode.Declined, CallState.Declined, CallResponseCode.Declined)]
        [InlineData(CallResponseCode.Busy, CallState.Busy, CallResponseCode.HangUp)]
        [InlineData(CallResponseCode.NoAnswer, CallState.NoAnswer, CallResponseCode.NoAnswer)]
        [InlineData(CallResponseCode.HangUp, CallState.Disconnected, CallResponseCode.HangUp)]
        [InlineData(CallResponseCode.Failed, CallState.Failed, CallResponseCode.HangUp)]
        public async Task AnEndingResponseSetsItsStateAndEndsTheCall(CallResponseCode response, CallState state, CallResponseCode reported)
        {
            var callManager = _doubles.CallManager;
            var call = _doubles.AddCall("call-1");
            callManager.CurrentCall = call;

            await callManager.UpdateOutgoingCallStatus("call-1", response);

            Assert.Equal(state, call.States.First());
            Assert.Equal(reported, _doubles.Server.Responses.Single().CallResponseCode);
            Assert.Empty(callManager.Calls);
            Assert.Equal(new[] { NavigationView.Previous }, _doubles.Navigation.Visited);
        }

        [Fact]
        public async Task AnAcceptedCallGoesOnAndConnectsTheVideo()
        {
            var callManager = _doubles.CallManager;
            callManager.CurrentCall = _doubles.AddCall("call-1");

            await callManager.UpdateOutgoingCallStatus("call-1", CallResponseCode.Accepted);

            Assert.Equal(CallState.Ongoing, callManager.CurrentCall.CallState);
            Assert.Contains("connect call-1", _doubles.Vidyo.Calls);
            Assert.True(callManager.IsCameraOn && callManager.IsMicrophoneOn && callManager.IsSpeakerOn);
        }

        [Fact]
        public async Task RingingOnTheOtherEndIsShownWithoutEndingTheCall()
        {
            var callManager = _doubles.CallManager;
            callManager.CurrentCall = _doubles.AddCall("call-1");

            await callManager.UpdateOutgoingCallStatus("call-1", CallResponseCode.RingingOnOtherEnd);

            Assert.Equal(CallState.RingingOnOtherEnd, callManager.CurrentCall.CallState);
            Assert.Equal("Clinic's phone is ringing.", _doubles.Container.Resolve<InProgressCallViewModel>().CallStatus);
            Assert.Single(callManager.Calls);
        }
    }

    public class LoginRulesTests
    {
        private readonly Doubles _doubles = new Doubles();

        [Fact]
        public void TheIdIsCheckedBeforeTheBackendIsAsked()
        {
            var viewModel = _doubles.Container.Resolve<PatientLoginViewModel>();

            viewModel.LoginId = " ";
            viewModel.LoginCommand.Execute(null);
            viewModel.LoginId = "12a";
            viewModel.LoginCommand.Execute(null);
            viewModel.LoginId = "1001";
            _doubles.Platform.Reachable = false;
            viewModel.LoginCommand.Execute(null);

            Assert.Equal(new[] { "Please Enter Login Details", "Patient ID is not valid", "toast: Network connection not available" }, _doubles.Dialog.Shown);
            Assert.Empty(_doubles.Navigation.Visited);
        }

        [Fact]
        public void TheBackendsAnswerDecidesBetweenItsMessageAndTheOtpScreen()
        {
            var viewModel = _doubles.Container.Resolve<PatientLoginViewModel>();
            viewModel.LoginId = "1001";

            _doubles.Server.VerifyResult = new ResponseStatus { ResponseCode = 404, ResponseMessage = "Patient not registered" };
            viewModel.LoginCommand.Execute(null);
            Assert.Equal(new[] { "Patient not registered" }, _doubles.Dialog.Shown);
            Assert.Empty(_doubles.Navigation.Visited);

            _doubles.Server.VerifyResult = new ResponseStatus { ResponseCode = 200, ResponseMessage = "Code sent" };
            viewModel.LoginCommand.Execute(null);
            Assert.Equal(new[] { NavigationView.PatientOTP }, _doubles.Navigation.Visited);
            Assert.False(viewModel.IsBusy);
        }
    }

    public class OtpRulesTests
    {
        private readonly Doubles _doubles = new Doubles();

        [Fact]
        public void AnIncompleteCodeIsNotSent()
        {
            var viewModel = _doubles.Container.Resolve<PatientOTPVerificationViewModel>();
            viewModel.LoginId = "1001";
            viewModel.PatientOTPValues = new PatientOtpValues { FirstOTPValue = "1", SecondOTPValue = "2", ThirdOTPValue = "3", FourthOTPValue = "4", FifthOTPValue = "5" };

            viewModel.OTPVerifyCommand.Execute(null);

            Assert.Equal(new[] { "Please enter 6 digit OTP" }, _doubles.Dialog.Shown);
            Assert.Null(_doubles.Server.OtpRequest);
        }

        [Fact]
        public void AWrongCodeShowsTheReasonAndARightOneOpensHome()
        {
            var viewModel = _doubles.Container.Resolve<PatientOTPVerificationViewModel>();
            viewModel.LoginId = "1001";
            viewModel.PatientOTPValues = new PatientOtpValues { FirstOTPValue = "1", SecondOTPValue = "2", ThirdOTPValue = "3", FourthOTPValue = "4", FifthOTPValue = "5", SixthOTPValue = "6" };

            _doubles.Server.OtpResult = new PatientOTPResponse { IsAuthenticated = false, AuthenticationResponseText = "Wrong code" };
            viewModel.OTPVerifyCommand.Execute(null);
            Assert.Equal(new[] { "Wrong code" }, _doubles.Dialog.Shown);
            Assert.False(_doubles.Platform.IsOTPAuthenticated);

            _doubles.Server.OtpResult = new PatientOTPResponse { IsAuthenticated = true, AuthenticationId = "auth" };
            viewModel.OTPVerifyCommand.Execute(null);
            Assert.Equal("123456", _doubles.Server.OtpRequest.OtpCode);
            Assert.Equal(1001, _doubles.Server.OtpRequest.PatientId);
            Assert.True(_doubles.Platform.IsOTPAuthenticated);
            Assert.Equal(new[] { NavigationView.Appointments }, _doubles.Navigation.Visited);
        }
    }
}
