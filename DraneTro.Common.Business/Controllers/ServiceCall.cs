/*
 * Sends JSON requests to the backend's REST endpoints and refreshes access tokens. The constructor
 * fixes the base address and token URL once, from the DRANETRO_API_URL environment variable when
 * it is set and from ApplicationConfig otherwise. SetPatientAuthorization or
 * SetProviderAuthorization chooses the identity headers; both may be called in any order, and the
 * last call wins. Every endpoint call goes through SendAsync, which adds the JSON body and those
 * headers. ReadAsync and SendForStatusAsync wrap SendAsync, log the status and turn exceptions
 * into null or ServiceUnavailable. ValidatingAccessToken posts a form to the absolute token URL
 * and sends none of the identity headers.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.Business.ServiceRequestResponseObjects;
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using Newtonsoft.Json;

namespace DraneTro.Common.Business.Controllers
{
    /// <summary>
    /// Talks to the backend's REST endpoints with JSON over one HttpClient. A failed request (no
    /// server, a non-2xx answer, an exception) is logged and ends in null, false or the status
    /// code; ServiceUnavailable stands for "no response at all".
    /// </summary>
    public class ServiceCall : IServiceCall
    {
        #region Constant fields

        /// <summary>
        /// When set, this base address replaces ApplicationConfig.BASEURL and the token URL.
        /// </summary>
        private const string ApiUrlVariable = "DRANETRO_API_URL";

        /// <summary>
        /// Patient authorization sends this header together with AuthenticationIdHeader. Provider
        /// authorization sends neither of them.
        /// </summary>
        private const string PatientIdHeader = "X-Patient-Id";

        private const string AuthenticationIdHeader = "X-Authentication-Id";

        private const string ProviderAuthorizationHeader = "X-Provider-Authorization";

        /// <summary>
        /// There is no provider login in this app, so the provider side sends this fixed value.
        /// </summary>
        private const string ProviderAuthorization = "DraneTro-Provider";

        #endregion

        #region Private fields

        /// <summary>
        /// One client is shared by every request. Its BaseAddress always ends in "/", so the
        /// relative paths below are appended to it.
        /// </summary>
        private readonly HttpClient _httpClient;
        private readonly ILogger _logger;
        private readonly string _tokenUrl;
        /// <summary>
        /// This starts empty, so requests carry no identity headers and IsInitialized is false
        /// until a Set call. Each Set call replaces the whole array, so patient and provider
        /// headers are never sent together.
        /// </summary>
        private KeyValuePair<string, string>[] _authorizationHeaders = new KeyValuePair<string, string>[0];

        #endregion

        #region Constructors

        public ServiceCall(ILogger logger)
        {
            _logger = logger;
            // A blank or whitespace value counts as unset and falls back to the configured URLs.
            string apiUrl = Environment.GetEnvironmentVariable(ApiUrlVariable);
            string baseUrl = string.IsNullOrWhiteSpace(apiUrl) ? ApplicationConfig.BASEURL : apiUrl;
            _httpClient = new HttpClient { BaseAddress = new Uri(baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/") };
            _tokenUrl = string.IsNullOrWhiteSpace(apiUrl) ? ApplicationConfig.AUTHTOKENURL : new Uri(_httpClient.BaseAddress, "token").ToString();
        }

        #endregion

        #region IServiceCall implementation

        /// <summary>
        /// This is true after either Set call, even if the patient values passed in were null or
        /// empty.
        /// </summary>
        public bool IsInitialized => _authorizationHeaders.Length > 0;

        public void SetPatientAuthorization(string patientId, string authenticationId)
        {
            _authorizationHeaders = new[]
            {
                new KeyValuePair<string, string>(PatientIdHeader, patientId),
                new KeyValuePair<string, string>(AuthenticationIdHeader, authenticationId)
            };
        }

        public void SetProviderAuthorization()
        {
            _authorizationHeaders = new[]
            {
                new KeyValuePair<string, string>(ProviderAuthorizationHeader, ProviderAuthorization)
            };
        }

        /// <summary>
        /// The answer is a ResponseStatus: ResponseCode 200 means the patient is known and a code
        /// was sent; any other code carries the message to show.
        /// </summary>
        public Task<ResponseStatus> VerifyPatient(string patientId)
        {
            // The id is escaped because it becomes a path segment. A slash in it therefore cannot
            // change the route.
            return ReadAsync<ResponseStatus>(HttpMethod.Post, $"patients/{Uri.EscapeDataString(patientId)}/verify", null);
        }

        public Task<PatientOTPResponse> GetPatientOTPResponse(string id, string OTPValue)
        {
            // If the id is not a number, TryParse leaves patientId at 0, and the request is still
            // sent with 0.
            long.TryParse(id, out long patientId);
            return GetPatientOTPResponseFromRequestObject(new PatientOTPVerificationRequest { PatientId = patientId, OtpCode = OTPValue });
        }

        public Task<PatientOTPResponse> GetPatientOTPResponseFromRequestObject(PatientOTPVerificationRequest patientOTPVerificationRequest)
        {
            return ReadAsync<PatientOTPResponse>(HttpMethod.Post, "patients/otp", patientOTPVerificationRequest);
        }

        public Task<Patient> GetPatientDetails(string id, int pageNumber = 1, int itemsPerPage = 0)
        {
            // The paging values go into the query string as given, so the default itemsPerPage of
            // 0 is sent as 0.
            return ReadAsync<Patient>(HttpMethod.Get, $"patients/{Uri.EscapeDataString(id)}?pageNumber={pageNumber}&itemsPerPage={itemsPerPage}", null);
        }

        public Task<Provider> GetProviderDetails(string id)
        {
            return ReadAsync<Provider>(HttpMethod.Get, $"providers/{Uri.EscapeDataString(id)}", null);
        }

        public Task<string> GetSignalRClientAccessToken(string loginId)
        {
            // The body is read through JsonConvert, so the token must come back as a JSON string.
            // Plain text fails to parse, which is logged and gives null.
            return ReadAsync<string>(HttpMethod.Get, $"signalr/token/{Uri.EscapeDataString(loginId)}", null);
        }

        public Task<string> GetVidyoConnectionToken(string id)
        {
            return ReadAsync<string>(HttpMethod.Get, $"video/token/{Uri.EscapeDataString(id)}", null);
        }

        public Task<HttpStatusCode> RegisterDevice(Device device)
        {
            return SendForStatusAsync("devices", device);
        }

        public Task<HttpStatusCode> UnregisterDevice(string deviceId, DeviceUserType deviceUserType)
        {
            return SendForStatusAsync("devices/unregister", new UnregisterDeviceRequest { DeviceId = deviceId, UserType = deviceUserType });
        }

        public Task<HttpStatusCode> InitiateCallRequest(CallRequest callRequest)
        {
            return SendForStatusAsync("calls/request", callRequest);
        }

        public Task<HttpStatusCode> RespondToIncomingCall(CallResponse callResponse)
        {
            return SendForStatusAsync("calls/response", callResponse);
        }

        public Task<HttpStatusCode> DisconnectCall(CallResponse callResponse)
        {
            return SendForStatusAsync("calls/disconnect", callResponse);
        }

        public Task<HttpStatusCode> CallDisconnected(string conversationId, string deviceId)
        {
            // There is no body here, only the path and query. A null deviceId is sent as an empty
            // query value.
            return SendForStatusAsync($"calls/{Uri.EscapeDataString(conversationId)}/disconnected?deviceId={Uri.EscapeDataString(deviceId ?? string.Empty)}", null);
        }

        public async Task<bool> SendLogFile(UserLogRequest userLogRequest)
        {
            // The result depends only on whether the returned status code counts as success.
            return (await SendForStatusAsync("logs", userLogRequest)).IsSuccessStatusCode();
        }

        /// <summary>
        /// Details that are still valid come back unchanged without a request. Otherwise the
        /// refresh token is exchanged at the token endpoint and the answer becomes new details
        /// created now; a failed refresh gives null.
        /// </summary>
        public async Task<PingIdentiyTokenDetail> ValidatingAccessToken(string authToken, string refreshToken, int authTokenExpiryTime, DateTime authTokenCreationDate)
        {
            // Details count as valid while creation time plus the expiry in seconds is later than
            // now. For example, a token created at 10:00 with 3600 seconds stays valid until
            // 11:00. An empty token always goes to the refresh step.
            if (!string.IsNullOrEmpty(authToken) && authTokenCreationDate.AddSeconds(authTokenExpiryTime) > DateTime.Now)
            {
                return new PingIdentiyTokenDetail
                {
                    AccessToken = authToken,
                    RefreshToken = refreshToken,
                    ExpiryTime = authTokenExpiryTime,
                    CreationDate = authTokenCreationDate
                };
            }

            try
            {
                // The request is a standard OAuth refresh_token grant sent as form fields. A null
                // refresh token is sent as an empty value.
                var form = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "grant_type", "refresh_token" },
                    { "refresh_token", refreshToken ?? string.Empty },
                    { "client_id", ApplicationConfig.CLIENTID }
                });
                // Because _tokenUrl is absolute, BaseAddress is ignored. Because SendAsync is
                // bypassed, no identity headers are sent.
                using (var response = await _httpClient.PostAsync(_tokenUrl, form))
                {
                    // An empty body deserializes to null. It is replaced by an empty response, so
                    // the status can still be recorded and the missing token check below rejects
                    // it. A body that is not JSON throws, and the catch handles it.
                    var tokenResponse = JsonConvert.DeserializeObject<PingIdentityAuthRefreshTokenResponse>(await response.Content.ReadAsStringAsync())
                        ?? new PingIdentityAuthRefreshTokenResponse();
                    tokenResponse.ResponseStatusCode = response.StatusCode;
                    // Success needs both a 2xx status and a non-empty access token. Either failing
                    // is logged with the server's error fields.
                    if (!response.IsSuccessStatusCode || string.IsNullOrEmpty(tokenResponse.Access_Token))
                    {
                        _logger.LogMessage(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(ServiceCall),
                            $"Token refresh failed with {(int)response.StatusCode} {response.StatusCode}: {tokenResponse.Error} {tokenResponse.Error_Description}");
                        return null;
                    }

                    return new PingIdentiyTokenDetail
                    {
                        AccessToken = tokenResponse.Access_Token,
                        RefreshToken = tokenResponse.Refresh_Token ?? refreshToken,
                        ExpiryTime = tokenResponse.Expires_In,
                        CreationDate = DateTime.Now
                    };
                }
            }
            catch (Exception ex)
            {
                // Network failures and parse errors end here as null, the same result as a
                // rejected refresh.
                _logger.LogException(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(ServiceCall), ex);
                return null;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Called when the push messaging token changes: the device and the helper take the new
        /// token, and a logged-in device is registered again. Failures are logged inside
        /// RegisterDevice, so the returned task needs no awaiting.
        /// </summary>
        public static async Task UpdateMessagingIdInServer(IPlatformSpecificHelper platformSpecificHelper, IServiceCall serviceCall, Device device, string token)
        {
            // The new token is stored on both objects even when no registration follows.
            device.MessagingId = token;
            platformSpecificHelper.MessagingId = token;
            // Registration is repeated only for a patient who has passed OTP and a device that
            // already has an Id.
            if (platformSpecificHelper.IsOTPAuthenticated && !string.IsNullOrEmpty(device.Id))
            {
                await serviceCall.RegisterDevice(device);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The path is relative to BaseAddress, and the method is chosen by the caller.
        /// </summary>
        private Task<HttpResponseMessage> SendAsync(HttpMethod method, string path, object body)
        {
            var request = new HttpRequestMessage(method, path);
            // Without a body, the request has no content and no JSON content type.
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }

            foreach (var header in _authorizationHeaders)
            {
                // The values are added without header validation, so they are sent as given.
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            return _httpClient.SendAsync(request);
        }

        /// <summary>
        /// Posts the body and returns the answer's status code, or ServiceUnavailable when no
        /// answer came.
        /// </summary>
        private async Task<HttpStatusCode> SendForStatusAsync(string path, object body)
        {
            try
            {
                // Status-only calls are always sent as POST.
                using (var response = await SendAsync(HttpMethod.Post, path, body))
                {
                    LogStatus(HttpMethod.Post, path, response.StatusCode);
                    return response.StatusCode;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(ServiceCall), ex);
                // Any exception, such as an unreachable host, is reported as ServiceUnavailable
                // rather than thrown.
                return HttpStatusCode.ServiceUnavailable;
            }
        }

        /// <summary>
        /// Sends the request and reads the JSON answer, or gives null for a non-2xx answer or no
        /// answer.
        /// </summary>
        private async Task<T> ReadAsync<T>(HttpMethod method, string path, object body) where T : class
        {
            try
            {
                // The response is disposed when the block exits, after the body has been read.
                using (var response = await SendAsync(method, path, body))
                {
                    LogStatus(method, path, response.StatusCode);
                    if (!response.IsSuccessStatusCode)
                    {
                        // The status has already been logged, so the caller only sees null.
                        return null;
                    }

                    // A 2xx answer with an empty body deserializes to null.
                    return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(ServiceCall), ex);
                return null;
            }
        }

        /// <summary>
        /// Success codes are logged at Debug and others at Error, each with the method, path and
        /// numeric code.
        /// </summary>
        private void LogStatus(HttpMethod method, string path, HttpStatusCode statusCode)
        {
            bool isSuccessful = statusCode.IsSuccessStatusCode();
            // The message shows the code both as a number and by name, for example "404 NotFound".
            _logger.LogMessage(isSuccessful ? LogLevel.Debug : LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(ServiceCall),
                $"{method} {path} answered {(int)statusCode} {statusCode}.");
        }

        #endregion
    }
}
