using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using DraneTro.Common.Business.Controllers;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using DraneTro.Server;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Unity;
using Xunit;

namespace DraneTro.Tests
{
    /// <summary>
    /// Starts the replacement backend in this process on a free loopback port.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public readonly WebApplication App = BackendServer.Start("http://127.0.0.1:0");

        public string Url => App.Urls.First() + "/";

        public void Dispose() => App.StopAsync().GetAwaiter().GetResult();
    }

    /// <summary>
    /// The real ServiceCall against the replacement backend. The tests of this class run one after
    /// another, so setting the base address variable before each construction is safe.
    /// </summary>
    public class ServiceCallTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;

        public ServiceCallTests(ServerFixture server)
        {
            _server = server;
        }

        private static ServiceCall NewServiceCall(string url)
        {
            Environment.SetEnvironmentVariable("DRANETRO_API_URL", url);
            return new ServiceCall(new Logger(new UnityContainer()));
        }

        private async Task<ServiceCall> LoginAsync(string patientId)
        {
            var serviceCall = NewServiceCall(_server.Url);
            Assert.Equal(200, (await serviceCall.VerifyPatient(patientId)).ResponseCode);
            var response = await serviceCall.GetPatientOTPResponse(patientId, BackendServer.Store.Codes[patientId]);
            Assert.True(response.IsAuthenticated);
            serviceCall.SetPatientAuthorization(patientId, response.AuthenticationId);
            return serviceCall;
        }

        [Fact]
        public async Task OtpSignInThenPatientDetailsWithAppointments()
        {
            var serviceCall = NewServiceCall(_server.Url);
            Assert.Equal(200, (await serviceCall.VerifyPatient("1001")).ResponseCode);
            var request = new PatientOTPVerificationRequest { PatientId = 1001, OtpCode = BackendServer.Store.Codes["1001"], Platform = "GoogleCloudMessaging", VoipMessagingId = "token-1" };

            var response = await serviceCall.GetPatientOTPResponseFromRequestObject(request);
            Assert.True(response.IsAuthenticated);
            Assert.False(serviceCall.IsInitialized);
            serviceCall.SetPatientAuthorization("1001", response.AuthenticationId);
            Assert.True(serviceCall.IsInitialized);
            var patient = await serviceCall.GetPatientDetails("1001", 1, 30);

            Assert.Equal("Jane Doe", patient.DisplayName);
            Assert.Equal("token-1", BackendServer.Store.Devices["1001"].MessagingId);
            Assert.Equal(3, patient.Appointments.Count());
            Assert.Equal(2, patient.Appointments.Select(a => a.AppointmentTime.Date).Distinct().Count());
            Assert.Equal("9:30 AM", patient.Appointments.First().AppointmentDisplayTime);
            Assert.Single((await serviceCall.GetPatientDetails("1001", 2, 2)).Appointments);
            Assert.Empty((await (await LoginAsync("1003")).GetPatientDetails("1003")).Appointments);
        }

        [Fact]
        public async Task WrongOrReusedCodeAndUnknownPatientFail()
        {
            var serviceCall = NewServiceCall(_server.Url);
            var unknown = await serviceCall.VerifyPatient("9999");
            Assert.Equal(404, unknown.ResponseCode);
            Assert.Equal("Patient not registered", unknown.ResponseMessage);

            await serviceCall.VerifyPatient("1002");
            string code = BackendServer.Store.Codes["1002"];
            string wrongCode = ((int.Parse(code) + 1) % 1000000).ToString("D6");

            var wrong = await serviceCall.GetPatientOTPResponse("1002", wrongCode);
            Assert.False(wrong.IsAuthenticated);
            Assert.Contains("Invalid OTP", wrong.AuthenticationResponseText);
            Assert.True((await serviceCall.GetPatientOTPResponse("1002", code)).IsAuthenticated);
            Assert.False((await serviceCall.GetPatientOTPResponse("1002", code)).IsAuthenticated);
        }

        [Fact]
        public async Task PatientDetailsWithoutValidAuthorizationAreNull()
        {
            var serviceCall = NewServiceCall(_server.Url);
            Assert.Null(await serviceCall.GetPatientDetails("1001"));

            serviceCall.SetPatientAuthorization("1001", Guid.NewGuid().ToString());
            Assert.Null(await serviceCall.GetPatientDetails("1001"));

            Assert.Null(await (await LoginAsync("1002")).GetPatientDetails("1001"));
        }

        [Fact]
        public async Task CallResponsesReachTheServer()
        {
            var serviceCall = await LoginAsync("1001");
            var http = new HttpClient();
            http.DefaultRequestHeaders.Add("X-Provider-Authorization", "DraneTro-Provider");
            var push = JsonConvert.DeserializeObject<NotificationMessage>(
                await (await http.PostAsync(_server.Url + "calls/provider?patientId=1001", null)).Content.ReadAsStringAsync());

            Assert.Equal("1001", push.NotificationTargetId);
            Assert.Equal(HttpStatusCode.OK, await serviceCall.RespondToIncomingCall(new CallResponse { ConversationId = push.ConversationId, SourceId = "1001", CallResponseCode = CallResponseCode.Accepted }));
            Assert.Equal(HttpStatusCode.OK, await serviceCall.DisconnectCall(new CallResponse { ConversationId = push.ConversationId, SourceId = "1001", CallResponseCode = CallResponseCode.HangUp }));
            Assert.Equal(HttpStatusCode.NotFound, await serviceCall.RespondToIncomingCall(new CallResponse { ConversationId = "unknown", SourceId = "1001" }));

            var recorded = JArray.Parse(await http.GetStringAsync(_server.Url + "calls/" + push.ConversationId));
            Assert.Equal(new[] { "provider call", "response", "disconnect" }, recorded.Select(e => (string)e["Kind"]));
            Assert.Equal("Accepted", (string)recorded[1]["Code"]);
            Assert.Equal("HangUp", (string)recorded[2]["Code"]);
        }

        [Fact]
        public async Task ExpiredTokenIsRefreshedAndValidTokenKept()
        {
            var serviceCall = NewServiceCall(_server.Url);
            var valid = await serviceCall.ValidatingAccessToken("access", "refresh", 3600, DateTime.Now);
            var refreshed = await serviceCall.ValidatingAccessToken("access", "refresh", 60, DateTime.Now.AddHours(-1));

            Assert.Equal("access", valid.AccessToken);
            Assert.NotEqual("access", refreshed.AccessToken);
            Assert.Equal(3600, refreshed.ExpiryTime);
            Assert.True(refreshed.CreationDate > DateTime.Now.AddMinutes(-1));
        }

        [Fact]
        public async Task NoServerGivesFailuresWithoutExceptions()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var serviceCall = NewServiceCall($"http://127.0.0.1:{port}/");

            Assert.Null(await serviceCall.VerifyPatient("1001"));
            Assert.Null(await serviceCall.GetPatientDetails("1001"));
            Assert.Equal(HttpStatusCode.ServiceUnavailable, await serviceCall.RespondToIncomingCall(new CallResponse { ConversationId = "c" }));
            Assert.Equal(HttpStatusCode.ServiceUnavailable, await serviceCall.UnregisterDevice("1001", DeviceUserType.Patient));
            Assert.False(await serviceCall.SendLogFile(new UserLogRequest { Logbyte = new byte[] { 1 }, FileName = "f" }));
            Assert.Null(await serviceCall.ValidatingAccessToken("access", "refresh", 60, DateTime.Now.AddHours(-1)));
        }
    }
}
