/*
 * A telecom ConnectionService that creates self-managed TelecomConnection objects and registers a
 * matching Call in the shared ICallManager.Calls dictionary, keyed by the connection's Id.
 * Incoming requests carry a JSON NotificationMessage in their extras. A conversation id that is
 * already known is refused by returning null; otherwise a connection and call are created and a
 * 60-second no-answer timer starts. Outgoing requests take the destination id from the request
 * address, disconnect existing calls to that destination, then register a new call. Any failure is
 * logged and null returned.
 */
using System;
using System.Linq;
using Android.App;
using Android.Net;
using Android.OS;
using Android.Telecom;
using DraneTro.Common.Business;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Helpers;
using DraneTro.Common.DataModel.Models;
using DraneTro.Patient.MobileUI.Helpers;
using Newtonsoft.Json;
using Unity;
using CallState = DraneTro.Common.DataModel.CallState;

namespace DraneTro.Patient.Droid.Connectivity
{
    using Constants = DraneTro.Patient.Droid.Helpers.Constants;

    /// <summary>
    /// The bind permission limits binding to the system telecom service, and the filter declares
    /// the standard ConnectionService action it binds with.
    /// </summary>
    [Service(Permission = "android.permission.BIND_TELECOM_CONNECTION_SERVICE", 
        Name = "DraneTro.Patient.Droid.Connectivity.TelecomConnectionService")]
    [IntentFilter(new[] { "android.telecom.ConnectionService" })]
    public class TelecomConnectionService : ConnectionService
    {
        public override void OnCreate()
        {
            base.OnCreate();
        }

        public override Connection OnCreateIncomingConnection(PhoneAccountHandle connectionManagerPhoneAccount,
            ConnectionRequest request)
        {
            try
            {
                // The extras must hold the message JSON under the key "NotificationMessage". A
                // missing entry or bad JSON throws, which is caught and turned into a null return.
                var notificationMessage =
                    JsonConvert.DeserializeObject<NotificationMessage>(
                        request.Extras.GetString(nameof(NotificationMessage)));
                var callManagerService = MainActivity.UnityContainer.Resolve<ICallManager>();
                // A second request for a conversation already in Calls gets no new connection.
                if (callManagerService.Calls.ContainsKey(notificationMessage.ConversationId))
                    return null;

                // Using the conversation id as Id lets the receiver and the call manager find this
                // call by the same key. Context = this gives the connection's intents and
                // notification a context.
                var connection = new TelecomConnection(notificationMessage.ConversationId)
                                     {
                                         ConnectionProperties = ConnectionProperties.SelfManaged,
                                         Context = this
                                     };
                // Incoming calls always show a fixed display name, and their address is a sip URI
                // built from the source id.
                connection.SetCallerDisplayName("Bluebird Clinic", Presentation.Allowed);
                connection.SetVideoState(request.VideoState);
                connection.SetAddress(Android.Net.Uri.Parse($"sip:{notificationMessage.SourceId}@dranetro.example"),
                    Presentation.Allowed);

                // IsSource false marks the call as incoming; Source and Destination come straight
                // from the message.
                var call = new Call(connection)
                           {
                               CallState = CallState.Requested,
                               Source = notificationMessage.SourceId,
                               Destination = notificationMessage.NotificationTargetId,
                               IsSource = false,
                               HasVideo = notificationMessage.HasVideo,
                               OtherEndName = "Bluebird Clinic"
                           };
                // The call is added before the state changes to RingingOnOtherEnd, so the timeout task
                // below always finds it under call.Id.
                callManagerService.Calls.Add(call.Id, call);
                call.CallState = CallState.RingingOnOtherEnd;
                // Unanswered-call timer: if the call is still RingingOnOtherEnd after 60 s, it is
                // disconnected as timed out, reported as no-answer and rejected on the telecom
                // side.
                System.Threading.Tasks.Task.Run(async () =>
                {
                    // 60 * 1000 ms = 60 s, matching the notification timeout set in
                    // TelecomConnection.
                    await System.Threading.Tasks.Task.Delay(60 * 1000);
                    // The call is looked up again here so the check sees any state change made
                    // since it was created, such as answering.
                    var ourCall = MainActivity.UnityContainer.Resolve<ICallManager>().Calls[call.Id];
                    if (ourCall.CallState == CallState.RingingOnOtherEnd)
                    {
                        MainActivity.UnityContainer.Resolve<ILogger>()
                            .LogMessage(LogLevel.Warning, Constants.MODULE_NAME,
                                nameof(TelecomConnectionService),
                                $"Timed out waiting for call {ourCall.Id} to be answered. Terminating the call.");
                        // Disconnects the call, reports no-answer to the call manager, then
                        // OnReject sends the decline broadcast, so the receiver also cancels the
                        // notification and pops the page.
                        ourCall.Disconnect(CallResponseCode.NoAnswer);
                        await callManagerService.IncomingCallNoAnswer(ourCall.Id, true);
                        connection.OnReject();
                    }
                });
                // Returned at once; the timer task runs on its own and is not awaited.
                return connection;
            }
            catch (Exception e)
            {
                MainActivity.UnityContainer.Resolve<ILogger>()
                    .LogException(LogLevel.Error, Constants.MODULE_NAME, nameof(TelecomConnectionService), e);
            }

            return null;
        }

        // Logs the failed request's address and video state, then defers to the base.
        public override void OnCreateIncomingConnectionFailed(PhoneAccountHandle connectionManagerPhoneAccount,
            ConnectionRequest request)
        {
            MainActivity.UnityContainer.Resolve<ILogger>().LogMessage(LogLevel.Error, Constants.MODULE_NAME,
                nameof(TelecomConnectionService),
                $"Create incoming connection failed: {request.Address} | {request.VideoState}");
            base.OnCreateIncomingConnectionFailed(connectionManagerPhoneAccount, request);
        }

        public override Connection OnCreateOutgoingConnection(PhoneAccountHandle connectionManagerPhoneAccount, ConnectionRequest request)
        {
            try
            {
                var callManagerService = MainActivity.UnityContainer.Resolve<ICallManager>();
                // Only Bidirectional counts as video; any other state makes this an audio-only
                // call.
                var isVideoCall = request.VideoState == VideoProfileState.Bidirectional;
                var destinationId = request.Address.SchemeSpecificPart.Substring(0, request.Address.SchemeSpecificPart.IndexOf('@'));
                var destinationName = request.Extras.GetString("DestinationName");
                
                // Every existing call to the same destination is disconnected before the new one
                // is added.
                var callsToDestinationId = callManagerService.Calls.Where(x => x.Value.Destination == destinationId);
                foreach (var call in callsToDestinationId)
                {
                    callManagerService.DisconnectCall(
                        call.Key,
                        false,
                        true);
                }

                // A freshly generated id becomes both the connection's Id and its key in Calls.
                var connection = new TelecomConnection(Utilities.GetMongoObjectId())
                {
                    ConnectionProperties = ConnectionProperties.SelfManaged,
                    Context = this
                };
                // The telecom display name is the destination id; the "DestinationName" extra only
                // fills OtherEndName on the call.
                connection.SetCallerDisplayName(destinationId, Presentation.Allowed);
                connection.SetVideoState(isVideoCall ? VideoProfileState.Bidirectional : VideoProfileState.AudioOnly);
                connection.SetAddress(Android.Net.Uri.Parse($"sip:{destinationId}@dranetro.example"), Presentation.Allowed);
                var notificationService = MainActivity.UnityContainer.Resolve<IPlatformSpecificHelper>();
                // The current device's id becomes the call's source.
                var currentDevice = MainActivity.UnityContainer.Resolve<Device>(Keys.CurrentDevice);
                // IsSource true marks the call as outgoing; unlike incoming calls, no no-answer
                // timer is started here.
                callManagerService.Calls.Add(connection.Id,
                    new Call(connection)
                    {
                        CallState = CallState.Requested,
                        Destination =  destinationId,
                        Source = currentDevice.Id,
                        IsSource = true,
                        HasVideo = isVideoCall,
                        OtherEndName = destinationName
                    });
                return connection;
            }
            catch (Exception e)
            {
                MainActivity.UnityContainer.Resolve<ILogger>().LogException(LogLevel.Error, Constants.MODULE_NAME, nameof(TelecomConnectionService), e);
            }

            return null;
        }

        // Logs the failed request's address and video state, then defers to the base.
        public override void OnCreateOutgoingConnectionFailed(PhoneAccountHandle connectionManagerPhoneAccount, ConnectionRequest request)
        {
            MainActivity.UnityContainer.Resolve<ILogger>().LogMessage(LogLevel.Error, Constants.MODULE_NAME, nameof(TelecomConnectionService), $"Create outgoing connection failed: {request.Address} | {request.VideoState}");
            base.OnCreateOutgoingConnectionFailed(connectionManagerPhoneAccount, request);
        }
    }
}
