// Stand-in for the DraneTro backend (ApplicationConfig.BASEURL) and its sign-in token endpoint:
// the REST endpoints that ServiceCall calls, over the data in data.json, on loopback.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Collections.Generic;
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DraneTro.Server
{
    public static class BackendServer
    {
        #region Constant fields

        private const string PatientIdHeader = "X-Patient-Id";
        private const string AuthenticationIdHeader = "X-Authentication-Id";
        private const string ProviderAuthorizationHeader = "X-Provider-Authorization";
        private const string ProviderAuthorization = "DraneTro-Provider";
        private const string ProviderId = "provider";

        #endregion

        /// <summary>
        /// The store of the server built last; tests read the one-time codes from it.
        /// </summary>
        public static Store Store { get; private set; }

        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Starts a server in this process on the given address (port 0 picks a free port; the
        /// bound address is then in Urls).
        /// </summary>
        public static WebApplication Start(string url)
        {
            var app = Build(new[] { "--urls", url });
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        private static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls("http://127.0.0.1:5080");
            }

            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            // Property names as the shared models spell them; enums as numbers.
            builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
            var app = builder.Build();
            var store = Store = Store.Load(Path.Combine(AppContext.BaseDirectory, "data.json"));

            // Patient id of a signed-in patient, "provider" for the provider side, else null.
            string Caller(HttpRequest request)
            {
                if (request.Headers[ProviderAuthorizationHeader] == ProviderAuthorization)
                {
                    return ProviderId;
                }

                string authenticationId = request.Headers[AuthenticationIdHeader];
                return authenticationId != null && store.Sessions.TryGetValue(authenticationId, out var patientId)
                    && patientId == request.Headers[PatientIdHeader] ? patientId : null;
            }

            app.MapPost("/patients/{id}/verify", (string id) =>
            {
                if (!store.Patients.ContainsKey(id))
                {
                    Console.WriteLine($"Verify patient {id}: not registered");
                    return Results.Ok(new ResponseStatus { ResponseCode = 404, ResponseMessage = "Patient not registered" });
                }

                var code = RandomNumberGenerator.GetInt32(1000000).ToString("D6");
                store.Codes[id] = code;
                Console.WriteLine($"OTP for patient {id}: {code}");
                return Results.Ok(new ResponseStatus { ResponseCode = 200, ResponseMessage = "A one-time code was sent to the patient." });
            });

            app.MapPost("/patients/otp", (PatientOTPVerificationRequest request) =>
            {
                var id = request.PatientId.ToString();
                // Removed only when it matches, so each code signs in once.
                if (request.OtpCode == null || !store.Codes.TryRemove(new KeyValuePair<string, string>(id, request.OtpCode)))
                {
                    Console.WriteLine($"OTP for patient {id} rejected");
                    return Results.Ok(new PatientOTPResponse { IsAuthenticated = false, AuthenticationResponseText = "Invalid OTP. Please check the code and try again." });
                }

                var authenticationId = Guid.NewGuid().ToString();
                store.Sessions[authenticationId] = id;
                Enum.TryParse(request.Platform, out NotificationPlatform platform);
                store.Devices[id] = new Device { Id = id, AuthenticationId = authenticationId, MessagingId = request.VoipMessagingId, Platform = platform, LastUpdatedOn = DateTime.Now };
                Console.WriteLine($"Patient {id} signed in; device registered (messaging id {request.VoipMessagingId}, remote id {request.RemoteNotificationId}, platform {platform})");
                return Results.Ok(new PatientOTPResponse { IsAuthenticated = true, AuthenticationResponseText = "OTP verified.", AuthenticationId = authenticationId });
            });

            app.MapGet("/patients/{id}", (string id, int? pageNumber, int? itemsPerPage, HttpRequest request) =>
            {
                if (Caller(request) != id)
                {
                    Console.WriteLine($"Patient details {id}: unauthorized");
                    return Results.Unauthorized();
                }

                var patient = store.Patients[id];
                int size = itemsPerPage ?? 0;
                var appointments = size > 0 ? patient.Appointments.Skip((Math.Max(pageNumber ?? 1, 1) - 1) * size).Take(size) : patient.Appointments;
                var page = new Patient { Id = id, DisplayName = patient.DisplayName, LandmarkContactNumber = patient.LandmarkContactNumber, IsLogEnabled = patient.IsLogEnabled, Appointments = appointments.ToList() };
                Console.WriteLine($"Patient details {id}: {page.Appointments.Count()} appointments (page {pageNumber ?? 1}, {size} per page)");
                return Results.Ok(page);
            });

            app.MapPost("/devices", (Device device, HttpRequest request) =>
            {
                if (Caller(request) == null)
                {
                    return Results.Unauthorized();
                }

                if (string.IsNullOrEmpty(device.Id) || string.IsNullOrEmpty(device.MessagingId))
                {
                    return Results.BadRequest("Device id and messaging id are required.");
                }

                store.Devices[device.Id] = device;
                Console.WriteLine($"Device {device.Id} registered (messaging id {device.MessagingId}, platform {device.Platform})");
                return Results.Ok();
            });

            app.MapPost("/devices/unregister", (UnregisterRequest body, HttpRequest request) =>
            {
                if (Caller(request) == null)
                {
                    return Results.Unauthorized();
                }

                bool removed = body.DeviceId != null && store.Devices.TryRemove(body.DeviceId, out _);
                Console.WriteLine($"Device {body.DeviceId} ({body.UserType}) unregister: {(removed ? "removed" : "unknown")}");
                return removed ? Results.Ok() : Results.NotFound();
            });

            app.MapPost("/calls/request", (CallRequest callRequest, HttpRequest request) =>
            {
                if (Caller(request) == null)
                {
                    return Results.Unauthorized();
                }

                if (string.IsNullOrEmpty(callRequest.ConversationId) || string.IsNullOrEmpty(callRequest.SourceId) || string.IsNullOrEmpty(callRequest.TargetId))
                {
                    return Results.BadRequest("Conversation, source and target are required.");
                }

                store.Conversations.TryAdd(callRequest.ConversationId, new List<CallEvent>());
                store.Record(callRequest.ConversationId, new CallEvent("request", callRequest.SourceId, callRequest.TargetId, DateTime.Now));
                Console.WriteLine($"Call request {callRequest.ConversationId} from {callRequest.SourceId} to {callRequest.TargetId}");
                return Results.Ok();
            });

            IResult RecordResponse(string kind, CallResponse callResponse, HttpRequest request)
            {
                if (Caller(request) == null)
                {
                    return Results.Unauthorized();
                }

                if (string.IsNullOrEmpty(callResponse.ConversationId))
                {
                    return Results.BadRequest("Conversation id is required.");
                }

                bool known = store.Record(callResponse.ConversationId, new CallEvent(kind, callResponse.SourceId, callResponse.CallResponseCode.ToString(), DateTime.Now));
                Console.WriteLine($"Call {kind} {callResponse.ConversationId} from {callResponse.SourceId}: {callResponse.CallResponseCode}{(known ? string.Empty : " (unknown conversation)")}");
                return known ? Results.Ok() : Results.NotFound();
            }

            app.MapPost("/calls/response", (CallResponse callResponse, HttpRequest request) => RecordResponse("response", callResponse, request));
            app.MapPost("/calls/disconnect", (CallResponse callResponse, HttpRequest request) => RecordResponse("disconnect", callResponse, request));

            app.MapPost("/calls/{conversationId}/disconnected", (string conversationId, string deviceId, HttpRequest request) =>
            {
                if (Caller(request) == null)
                {
                    return Results.Unauthorized();
                }

                if (string.IsNullOrEmpty(deviceId))
                {
                    return Results.BadRequest("Device id is required.");
                }

                bool known = store.Record(conversationId, new CallEvent("disconnected", deviceId, null, DateTime.Now));
                Console.WriteLine($"Call disconnected {conversationId} on device {deviceId}{(known ? string.Empty : " (unknown conversation)")}");
                return known ? Results.Ok() : Results.NotFound();
            });

            // The provider side starts a call to a patient; the answer is the push message data.
            app.MapPost("/calls/provider", (string patientId, HttpRequest request) =>
            {
                if (Caller(request) != ProviderId)
                {
                    return Results.Unauthorized();
                }

                if (patientId == null || !store.Patients.ContainsKey(patientId))
                {
                    return Results.NotFound();
                }

                store.Devices.TryGetValue(patientId, out var device);
                var message = new NotificationMessage
                {
                    Id = Guid.NewGuid().ToString(),
                    MessageType = NotificationMessageType.NewConnectionRequest,
                    ConversationId = Guid.NewGuid().ToString(),
                    SourceId = ProviderId,
                    SourceDeviceUserType = DeviceUserType.Provider.ToString(),
                    NotificationTargetId = patientId,
                    TargetDeviceUserType = DeviceUserType.Patient.ToString(),
                    HasVideo = true,
                    TimeStamp = DateTime.Now,
                    SourceMessageId = "provider-messaging-id",
                    SourcePlatform = NotificationPlatform.SignalR.ToString(),
                    TargetMessageId = device?.MessagingId,
                    TargetPlatform = (device?.Platform ?? NotificationPlatform.GoogleCloudMessaging).ToString(),
                    VidyoToken = VideoToken(patientId),
                    ProviderName = "Brightwater Care"
                };
                store.Conversations[message.ConversationId] = new List<CallEvent> { new CallEvent("provider call", ProviderId, patientId, DateTime.Now) };
                Console.WriteLine($"Provider call {message.ConversationId} to patient {patientId} (messaging id {message.TargetMessageId})");
                return Results.Ok(message);
            });

            app.MapGet("/calls/{conversationId}", (string conversationId) =>
            {
                if (!store.Conversations.TryGetValue(conversationId, out var events))
                {
                    return Results.NotFound();
                }

                lock (events)
                {
                    return Results.Ok(events.ToList());
                }
            });

            app.MapPost("/logs", (UserLogRequest logRequest, HttpRequest request) =>
            {
                if (Caller(request) == null)
                {
                    return Results.Unauthorized();
                }

                if (logRequest.Logbyte == null || logRequest.Logbyte.Length == 0 || string.IsNullOrEmpty(logRequest.FileName))
                {
                    return Results.BadRequest("Log data and file name are required.");
                }

                store.LogFiles.Enqueue(logRequest.FileName);
                Console.WriteLine($"Log file {logRequest.FileName} from {logRequest.UserName}: {logRequest.Logbyte.Length} bytes");
                return Results.Ok();
            });

            app.MapGet("/video/token/{id}", (string id, HttpRequest request) =>
                Caller(request) == null ? Results.Unauthorized() : Results.Ok(VideoToken(id)));

            app.MapGet("/signalr/token/{loginId}", (string loginId, HttpRequest request) =>
                Caller(request) == null ? Results.Unauthorized() : Results.Ok($"signalr-{loginId}-{DateTime.UtcNow:yyyyMMddHHmmss}"));

            app.MapGet("/providers/{id}", (string id, HttpRequest request) =>
                Caller(request) == null ? Results.Unauthorized() : Results.Ok(new Provider { Id = id, DisplayName = $"Provider {id}" }));

            // Plain sign-in stand-in: any non-empty refresh token buys a new token pair.
            app.MapPost("/token", (HttpRequest request) =>
            {
                var form = request.HasFormContentType ? request.Form : null;
                string refreshToken = form?["refresh_token"];
                if (form?["grant_type"].ToString() != "refresh_token" || string.IsNullOrEmpty(refreshToken))
                {
                    Console.WriteLine("Token refresh rejected");
                    return Results.BadRequest(new { error = "invalid_grant", error_description = "A refresh token is required." });
                }

                // The client id is only echoed back and never checked, where an OAuth server
                // authenticates the client.
                Console.WriteLine($"Token refreshed for client {form["client_id"]}");
                return Results.Ok(new
                {
                    access_token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)),
                    refresh_token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)),
                    token_type = "Bearer",
                    expires_in = 3600,
                    scope = "openid",
                    client_id = form["client_id"].ToString()
                });
            });

            return app;
        }

        private static string VideoToken(string id)
        {
            return $"vidyo-{id}-{DateTime.UtcNow:yyyyMMddHHmmss}";
        }

        private record UnregisterRequest(string DeviceId, DeviceUserType UserType);
    }
}
