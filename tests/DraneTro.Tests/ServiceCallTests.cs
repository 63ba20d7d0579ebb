/*
 * These tests call the app's `ServiceCall` directly, for cases the screens do not reach. They
 * cover a refused authorization, keeping or refreshing an access token, and requests sent where no
 * server listens. Each `ServiceCall` is built by `Backend.NewServiceCall`, or by hand, to point at
 * a chosen URL.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using DraneTro.Common.Business.Controllers;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.DataModel;
using Unity;
using Xunit;

namespace DraneTro.Tests
{
    /// <summary>
    /// What ServiceCall does that no screen reaches: refusals, token validation, no server.
    /// </summary>
    public class ServiceCallTests
    {
        [Fact]
        public async Task PatientDetailsWithoutValidAuthorizationAreNull()
        {
            var serviceCall = Backend.NewServiceCall();
            // A newly generated authentication id was never issued, so the server refuses it, and
            // the call returns null instead of throwing.
            serviceCall.SetPatientAuthorization("1001", Guid.NewGuid().ToString());
            Assert.Null(await serviceCall.GetPatientDetails("1001"));
        }

        [Fact]
        public async Task AnExpiredTokenIsRefreshedAndAValidOneKept()
        {
            var serviceCall = Backend.NewServiceCall();
            // A token issued now with a 3600-second life is still valid and comes back unchanged.
            var valid = await serviceCall.ValidatingAccessToken("access", "refresh", 3600, DateTime.Now);
            // A token issued an hour ago with a 60-second life has expired, so a new one is
            // fetched. The new token has a different access token and an expiry of 3600.
            var refreshed = await serviceCall.ValidatingAccessToken("access", "refresh", 60, DateTime.Now.AddHours(-1));

            Assert.Equal("access", valid.AccessToken);
            Assert.NotEqual("access", refreshed.AccessToken);
            Assert.Equal(3600, refreshed.ExpiryTime);
        }

        [Fact]
        public async Task WithoutAServerRequestsFailWithoutExceptions()
        {
            // Binding to port 0 gets a free port; stopping the listener right away leaves nothing
            // listening there.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Environment.SetEnvironmentVariable("DRANETRO_API_URL", $"http://127.0.0.1:{port}/");
            var serviceCall = new ServiceCall(new Logger(new UnityContainer()));
            // The environment is restored right after construction. The failures below rely on
            // this instance keeping the dead URL it was built with.
            Environment.SetEnvironmentVariable("DRANETRO_API_URL", Backend.Url);

            Assert.Null(await serviceCall.VerifyPatient("1001"));
            // An unreachable server yields ServiceUnavailable rather than an exception.
            Assert.Equal(HttpStatusCode.ServiceUnavailable, await serviceCall.UnregisterDevice("1001", DeviceUserType.Patient));
            Assert.Null(await serviceCall.ValidatingAccessToken("access", "refresh", 60, DateTime.Now.AddHours(-1)));
        }
    }
}
