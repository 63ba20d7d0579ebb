/*
 * Asynchronous backend operations. They fetch patient and provider details, verify a patient and
 * its OTP, obtain SignalR and Vidyo tokens, start, answer and disconnect calls, register and
 * unregister devices, send logs, and validate an access token. Most call operations return an
 * HttpStatusCode, which callers check. SetPatientAuthorization and SetProviderAuthorization are
 * synchronous and pick which credentials later requests carry. IsInitialized reports readiness.
 */
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using System.Net;
using System.Threading.Tasks;

namespace DraneTro.Common.Business.Interfaces
{
    public interface IServiceCall
    {
        bool IsInitialized { get; }

        Task<HttpStatusCode> CallDisconnected(string conversationId, string deviceId);

        /// <summary>
        /// Paging defaults are page 1 and 0 items per page.
        /// </summary>
        Task<Patient> GetPatientDetails(string id, int pageNumber = 1, int itemsPerPage = 0);

        Task<PatientOTPResponse> GetPatientOTPResponse(string id, string OTPValue);

        Task<PatientOTPResponse> GetPatientOTPResponseFromRequestObject(PatientOTPVerificationRequest patientOTPVerificationRequest);

        Task<Provider> GetProviderDetails(string id);

        Task<string> GetSignalRClientAccessToken(string loginId);

        Task<string> GetVidyoConnectionToken(string id);

        Task<HttpStatusCode> InitiateCallRequest(CallRequest callRequest);

        Task<HttpStatusCode> RegisterDevice(Device device);

        Task<HttpStatusCode> RespondToIncomingCall(CallResponse callResponse);

        Task<HttpStatusCode> DisconnectCall(CallResponse callResponse);

        void SetPatientAuthorization(string patientId, string authenticationId);

        void SetProviderAuthorization();

        Task<HttpStatusCode> UnregisterDevice(string deviceId, DeviceUserType deviceUserType);        

        Task<ResponseStatus> VerifyPatient(string patientId);

        Task<bool> SendLogFile(UserLogRequest userLogRequest);

        /// <summary>
        /// Parameter order matches the token getters on IPlatformSpecificHelper.
        /// </summary>
        Task<PingIdentiyTokenDetail> ValidatingAccessToken(string authToken, string refreshToken, int authTokenExpiryTime, System.DateTime authTokenCreationDate);
    }
}
