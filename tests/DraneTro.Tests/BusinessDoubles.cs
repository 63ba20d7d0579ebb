// Test doubles for the interfaces whose real implementations arrive with later parts (the
// Android head's helper and video controller, ServiceCall, the Forms navigation and dialogs).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Controllers;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.Business.ViewModels;
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using Unity;
using Page = Xamarin.Forms.Page;

namespace DraneTro.Tests
{
    class Doubles
    {
        public readonly UnityContainer Container = new UnityContainer();
        public readonly Helper Platform = new Helper();
        public readonly Video Vidyo = new Video();
        public readonly Service Server = new Service();
        public readonly Navigator Navigation = new Navigator();
        public readonly Dialogs Dialog = new Dialogs();

        public Doubles()
        {
            Container.RegisterInstance(Container);
            Container.RegisterSingleton<ILogger, Logger>();
            Container.RegisterSingleton<ICallManager, CallManager>();
            Container.RegisterSingleton<InProgressCallViewModel>();
            Container.RegisterSingleton<Device>("CurrentDevice");
            Container.RegisterInstance<bool>("IsDebugMode", false);
            Container.RegisterInstance<IPlatformSpecificHelper>(Platform);
            Container.RegisterInstance<IVidyoController>(Vidyo);
            Container.RegisterInstance<IServiceCall>(Server);
            Container.RegisterInstance<INavigationHelper>(Navigation);
            Container.RegisterInstance<IDialogService>(Dialog);
            Container.RegisterInstance<IToastService>(Dialog);
        }

        public CallManager CallManager => (CallManager)Container.Resolve<ICallManager>();

        public TestCall AddCall(string id)
        {
            var call = new TestCall { Id = id, OtherEndName = "Clinic" };
            CallManager.Calls.Add(id, call);
            return call;
        }
    }

    class TestCall : ICall
    {
        public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
        public string Id { get; set; }
        public string Source { get; set; }
        public string Target { get; set; }
        public string TargetMessageId { get; set; }
        public string SourcePlatform { get; set; }
        public string SourceMessageId { get; set; }
        public string TargetPlatform { get; set; }
        public string RemoteNotificationId { get; set; }
        public Device DeviceDetals { get; set; }
        public string VideoToken { get; set; }
        public string Destination { get; set; }
        public bool HasVideo { get; set; }
        public readonly List<CallState> States = new List<CallState>();
        public CallState CallState { get => States.Count > 0 ? States[States.Count - 1] : CallState.None; set => States.Add(value); }
        public string OtherEndName { get; set; }
        public bool IsSource { get; set; }
        public bool? IsPatientDebugMode { get; set; }
        public bool? IsProviderDebugMode { get; set; }
        public bool IsConnected { get; set; }
        public void Answer() => CallState = CallState.Accepted;
        public void Dialing() => CallState = CallState.Requested;
        public void RingingOnOtherEnd() => CallState = CallState.RingingOnOtherEnd;
        public void Disconnect(CallResponseCode disconnectCause) => CallState = CallState.Disconnected;
        public void Hold() => CallState = CallState.OnHold;
        public void Unhold() => CallState = CallState.Ongoing;
    }

    class Helper : IPlatformSpecificHelper
    {
        public bool Reachable = true;
        public CallAction CallAction { get; set; }
        public string LoginId { get; set; }
        public string MessagingId { get; set; }
        public string AuthenticationGuid { get; set; }
        public bool IsOTPAuthenticated { get; set; }
        public bool HasAgreedToTerms { get; set; }
        public bool IsUIInitialized => true;
        public void DeleteLoginDetails() { }
        public void InvokePhoneDialer(string phoneNumber) { }
        public Func<(string token, string displayName, bool allowVideo), Task<ICall>> PlaceCall => null;
        public void AcceptCall(ICall call) { }
        public void RejectCall(ICall call) { }
        public bool GetIsHostReachable() => Reachable;
        public Action<Screenstate> SetScreenStateFlags => flags => { };
        public Action<Screenstate> ClearScreenStateFlags => flags => { };
        public Version ApplicationVersion => new Version(1, 2, 3, 4);
        public string GetAccessToken() => null;
        public string GetRefreshToken() => null;
        public DateTime GetAccessTokenCreationDate() => DateTime.MinValue;
        public int GetAccessTokenExpiryTime() => 0;
        public string GetServerPool() => "pool";
        public void StoreAccessToken(string accessToken) { }
        public void StoreRefreshToken(string refreshToken) { }
        public void StoreAccessTokenExpiryTime(int accessTokenExpiryTime) { }
        public void StoreAccessTokenCreationDate(DateTime accessTokenCreationDate) { }
    }

    class Video : IVidyoController
    {
        public readonly List<string> Calls = new List<string>();
        public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
        public event Action<string> ParticipantJoined { add { } remove { } }
        public event Action<string> ParticipantLeft { add { } remove { } }
        public VidyoConnectorState ConnectorState { get; set; }
        public void SetupConnector() { }
        public void CleanupConnector() { }
        public void ConnectToCamera() { }
        public void OnAppSleep() { }
        public void OnAppResume() { }
        public void SetNativeView(INativeView videoView) { }
        public Task<bool> WaitTillReadyForConnection(long timeoutMilliseconds = long.MaxValue, CancellationToken cancellationToken = default(CancellationToken)) => Task.FromResult(true);
        public bool ConnectToHost(string host, string token, string displayName, string resourceId) { Calls.Add("connect " + resourceId); return true; }
        public Task<bool> Disconnect() { Calls.Add("disconnect"); return Task.FromResult(true); }
        public void SetMicrophonePrivacy(bool privacy) => Calls.Add("microphone privacy " + privacy);
        public void SetCameraPrivacy(bool privacy) => Calls.Add("camera privacy " + privacy);
        public void SetSpeakerPrivacy(bool privacy) => Calls.Add("speaker privacy " + privacy);
        public void CycleCamera() { }
        public void OnOrientationChange() { }
        public void SetGUID(string guid) { }
        public Task<bool> WaitForVidyoHandleToGetReady(int timeout) => Task.FromResult(true);
        public void DisconnectFromCamera() { }
    }

    class Service : IServiceCall
    {
        public readonly List<CallResponse> Responses = new List<CallResponse>();
        public ResponseStatus VerifyResult;
        public PatientOTPResponse OtpResult;
        public PatientOTPVerificationRequest OtpRequest;
        public bool IsInitialized => true;
        public Task<HttpStatusCode> CallDisconnected(string conversationId, string deviceId) => Task.FromResult(HttpStatusCode.OK);
        public Task<DraneTro.Common.DataModel.Models.Patient> GetPatientDetails(string id, int pageNumber = 1, int itemsPerPage = 0) => Task.FromResult<DraneTro.Common.DataModel.Models.Patient>(null);
        public Task<PatientOTPResponse> GetPatientOTPResponse(string id, string OTPValue) => Task.FromResult(OtpResult);
        public Task<PatientOTPResponse> GetPatientOTPResponseFromRequestObject(PatientOTPVerificationRequest request) { OtpRequest = request; return Task.FromResult(OtpResult); }
        public Task<Provider> GetProviderDetails(string id) => Task.FromResult<Provider>(null);
        public Task<string> GetSignalRClientAccessToken(string loginId) => Task.FromResult<string>(null);
        public Task<string> GetVidyoConnectionToken(string id) => Task.FromResult<string>(null);
        public Task<HttpStatusCode> InitiateCallRequest(CallRequest callRequest) => Task.FromResult(HttpStatusCode.OK);
        public Task<HttpStatusCode> RegisterDevice(Device device) => Task.FromResult(HttpStatusCode.OK);
        public Task<HttpStatusCode> RespondToIncomingCall(CallResponse callResponse) { Responses.Add(callResponse); return Task.FromResult(HttpStatusCode.OK); }
        public Task<HttpStatusCode> DisconnectCall(CallResponse callResponse) { Responses.Add(callResponse); return Task.FromResult(HttpStatusCode.OK); }
        public void SetPatientAuthorization(string patientId, string authenticationId) { }
        public void SetProviderAuthorization() { }
        public Task<HttpStatusCode> UnregisterDevice(string deviceId, DeviceUserType deviceUserType) => Task.FromResult(HttpStatusCode.OK);
        public Task<ResponseStatus> VerifyPatient(string patientId) => Task.FromResult(VerifyResult);
        public Task<bool> SendLogFile(UserLogRequest userLogRequest) => Task.FromResult(true);
        public Task<PingIdentiyTokenDetail> ValidatingAccessToken(string authToken, string refreshToken, int authTokenExpiryTime, DateTime authTokenCreationDate) => Task.FromResult<PingIdentiyTokenDetail>(null);
    }

    class Navigator : INavigationHelper
    {
        public readonly List<NavigationView> Visited = new List<NavigationView>();
        public NavigationView Current => Visited.Count > 0 ? Visited[Visited.Count - 1] : NavigationView.None;
        public Task<bool> NavigateTo(NavigationView navigationView) { Visited.Add(navigationView); return Task.FromResult(true); }
        public Task<bool> NavigateTo<TParameter>(NavigationView navigationView, TParameter navigationParameter) => NavigateTo(navigationView);
        public Task NavigateToView(Page view) => Task.CompletedTask;
        public Task RemoveTemporaryScreenFromStack() => Task.CompletedTask;
        public void SetMainPage<TParameter>(NavigationView navigationView, TParameter navigationParameter) => Visited.Add(navigationView);
        public Task PopPage<TParameter>(TParameter navigationParameter) { Visited.Add(NavigationView.Previous); return Task.CompletedTask; }
    }

    class Dialogs : IDialogService, IToastService
    {
        public readonly List<string> Shown = new List<string>();
        public Task ShowMessage(string title, string message, string buttonConfirmText) { Shown.Add(message); return Task.CompletedTask; }
        public void ShortToast(string message) => Shown.Add("toast: " + message);
    }
}
