/*
 * Receives Firebase Cloud Messaging data messages for the patient app and turns their string
 * key/value payload into a NotificationMessage. It acts on only two message types: incoming-call
 * requests and disconnect notices. OnMessageReceived logs the message without its token, drops
 * stale messages, gives the shared service call patient authorization if it lacks it, and then
 * dispatches on MessageType. A connection request either reports busy, when another live call is
 * tracked in ICallManager.Calls, or registers a new Call, rings it, and posts an ongoing
 * full-screen notification whose actions are one-shot broadcasts to IncomingCallBroadcastReceiver.
 * A disconnect updates the tracked call's status and cancels that notification, which both paths
 * address by the shared Keys.NotificationID. Every dependency is resolved from
 * MainActivity.UnityContainer at the moment it is needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Firebase.Messaging;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.DataModel;
using DraneTro.Patient.Droid.Connectivity;
using Number = Java.Lang.Number;
using DraneTro.Patient.Droid.Helpers;
using DraneTro.Common.Business.ViewModels;
using Android.Media;
using AndroidX.Core.App;
using Unity;
using static DraneTro.Patient.Droid.Constants.CallIntents;

namespace DraneTro.Patient.Droid.FirebaseMessaging
{
    /// <summary>
    /// The intent filter on the MESSAGING_EVENT action is what makes Firebase deliver data messages
    /// to this service.
    /// </summary>
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    class FireMessagingService : Firebase.Messaging.FirebaseMessagingService
    {
        // Assigned in SendIncomingCallNotification just before the PendingIntents are built. Each
        // Get*Intent method serializes it into its intent, so whatever value it holds at that
        // moment is what the receiver gets; if it is still unassigned, the JSON is "null".
        public Connectivity.Call CurrentCallDetails { get; set; }
        // The whole body is inside one try block, so a malformed payload is logged as a warning
        // and the message is dropped. Examples are a non-numeric MessageType or an unparsable
        // TimeStamp, which make DeserializeNotificationMessage throw.
        public override void OnMessageReceived(RemoteMessage message)
        {
            try
            {
                base.OnMessageReceived(message);

                var notificationMessage = DeserializeNotificationMessage(message);

                // JObject.FromObject builds a separate JSON tree, so removing the token property
                // keeps it out of the log while notificationMessage itself still carries the token
                // for the call.
                var loggedNotification = Newtonsoft.Json.Linq.JObject.FromObject(notificationMessage);
                loggedNotification.Remove(nameof(notificationMessage.VidyoToken));

                MainActivity.UnityContainer.Resolve<ILogger>().LogMessage(Common.Business.Constants.LogLevel.Information, Helpers.Constants.MODULE_NAME, nameof(FireMessagingService),
                    $"Notification Received: {Environment.NewLine} {loggedNotification.ToString(Newtonsoft.Json.Formatting.Indented)}");

                // Messages more than 65 seconds old are ignored. For example, a TimeStamp of
                // 12:00:00 UTC received at 12:01:10 is before the cutoff of 12:00:05 and is
                // dropped, while the same message received at 12:01:00 (cutoff 11:59:55) goes on.
                if (notificationMessage.TimeStamp.ToUniversalTime()  < DateTime.UtcNow.AddSeconds(-65))
                    return;

                var callManager = MainActivity.UnityContainer.Resolve<ICallManager>();
                ICall call = null;
                // The existing call is looked up only for a non-blank ConversationId. Otherwise
                // call stays null, and the disconnect path just logs and returns.
                if (!string.IsNullOrWhiteSpace(notificationMessage.ConversationId) && callManager.Calls.ContainsKey(notificationMessage.ConversationId))
                {
                    call = callManager.Calls[notificationMessage.ConversationId];
                }

                var serviceCall = MainActivity.UnityContainer.Resolve<IServiceCall>();

                // Copies the login id and authentication GUID from the platform helper onto the
                // Device registered under Keys.CurrentDevice, which changes that shared instance.
                // Authorization is set only when the GUID is non-blank, but the log line is
                // written either way.
                if (!serviceCall.IsInitialized)
                {
                    var currentDevice = MainActivity.UnityContainer.Resolve<DraneTro.Common.DataModel.Models.Device>(Keys.CurrentDevice);
                    var specificHelper = MainActivity.UnityContainer.Resolve<IPlatformSpecificHelper>();
                    currentDevice.Id = specificHelper.LoginId;
                    currentDevice.AuthenticationId = specificHelper.AuthenticationGuid;
                    if (!string.IsNullOrWhiteSpace(currentDevice.AuthenticationId))
                    {
                        serviceCall.SetPatientAuthorization(currentDevice.Id, currentDevice.AuthenticationId);
                    }

                    MainActivity.UnityContainer.Resolve<ILogger>().LogMessage(Common.Business.Constants.LogLevel.Information, Helpers.Constants.MODULE_NAME, nameof(FireMessagingService),
                    $"Initialized service call with the following values: {currentDevice.Id}");
                }
                else
                {
                    MainActivity.UnityContainer.Resolve<ILogger>().LogMessage(Common.Business.Constants.LogLevel.Information, Helpers.Constants.MODULE_NAME,
                  nameof(FireMessagingService),
                  $"Service call has been already initialized.");
                }

                // Any other message type gets no handling beyond the logging and authorization
                // steps above.
                switch (notificationMessage.MessageType)
                {
                    case NotificationMessageType.NewConnectionRequest:
                        SendIncomingCallNotification(notificationMessage);
                        break;
                    case NotificationMessageType.ConnectionDisconnected:
                        // Every provider response is passed on as Declined. Because of this, the
                        // Accepted and RejectedByOtherDevice branches further down are not
                        // reached from this call site.
                        SendOutgoingCallResponseReceived(notificationMessage, CallResponseCode.Declined, call);
                        break;
                }

            }
            catch (Exception ex)
            {
                MainActivity.UnityContainer.Resolve<ILogger>().LogException(LogLevel.Warning, Helpers.Constants.MODULE_NAME,
                        nameof(FireMessagingService), ex);
            }

        }
        // Because this is async void, OnMessageReceived does not wait for it. An exception thrown
        // after the first await therefore escapes the caller's try/catch instead of being logged
        // there.
        async void SendOutgoingCallResponseReceived(Common.DataModel.Models.NotificationMessage notificationMessage, CallResponseCode connectionResponse, ICall call)
        {
            var callManager = MainActivity.UnityContainer.Resolve<ICallManager>();

            if (call != null)
            {

                // The status update completes before the notification is dismissed, so the ringing
                // notification stays up until the call manager has recorded the response.
                await callManager.UpdateOutgoingCallStatus(call.Id, connectionResponse);

                // For any response other than RejectedByOtherDevice, the ringing notification
                // is dismissed after the status update is awaited.
                if (connectionResponse != CallResponseCode.RejectedByOtherDevice)
                {
                    DismissNotification(this);
                    // Neither of the following branches navigates. An Accepted response only logs
                    // that it is ignored. Any other response logs only when the current view is
                    // not InProgressCall.
                    if (connectionResponse == CallResponseCode.Accepted || connectionResponse == CallResponseCode.RejectedByOtherDevice)
                    {
                        MainActivity.UnityContainer.Resolve<ILogger>().LogMessage(LogLevel.Warning, Helpers.Constants.MODULE_NAME,
                            nameof(FireMessagingService), $"Ignoring notification ID {notificationMessage.Id} because the connection response is {connectionResponse}.");
                    }
                    else
                    {
                        var navigationHelper = MainActivity.UnityContainer.Resolve<INavigationHelper>();
                        if (navigationHelper.Current != NavigationView.InProgressCall)
                        {
                            MainActivity.UnityContainer.Resolve<ILogger>().LogMessage(LogLevel.Warning, Helpers.Constants.MODULE_NAME,
                            nameof(FireMessagingService), $"Not navigating to previous because current navigation is {navigationHelper.Current}");
                        }
                    }
                }
                else
                {
                    MainActivity.UnityContainer.Resolve<ILogger>().LogMessage(LogLevel.Warning, Helpers.Constants.MODULE_NAME,
                           nameof(FireMessagingService),
                           $"Ignoring notification ID {notificationMessage.Id} because the connection response is {connectionResponse}.");
                }
            }
            else
            {
                MainActivity.UnityContainer.Resolve<ILogger>().LogMessage(LogLevel.Warning, Helpers.Constants.MODULE_NAME,
                    nameof(FireMessagingService), $"'Call' value is null. Returning.");
            }
        }


        // Each key is copied only when present, so an absent key leaves that property at whatever
        // NotificationMessage starts with. String values are copied unchanged. Only the numeric,
        // date and boolean fields are parsed, and two of those parses can throw.
        static Common.DataModel.Models.NotificationMessage DeserializeNotificationMessage(RemoteMessage message)
        {
            var deserializedNotificationMessage = new Common.DataModel.Models.NotificationMessage();
            if (message.Data.ContainsKey("Id"))
            {
                deserializedNotificationMessage.Id = message.Data["Id"];
            }

            if (message.Data.ContainsKey("SourceMessageId"))
            {
                deserializedNotificationMessage.SourceMessageId = message.Data["SourceMessageId"];
            }

            if (message.Data.ContainsKey("SourcePlatform"))
            {
                deserializedNotificationMessage.SourcePlatform = message.Data["SourcePlatform"];
            }

            if (message.Data.ContainsKey("TargetMessageId"))
            {
                deserializedNotificationMessage.TargetMessageId = message.Data["TargetMessageId"];
            }

            if (message.Data.ContainsKey("TargetPlatform"))
            {
                deserializedNotificationMessage.TargetPlatform = message.Data["TargetPlatform"];
            }

            if (message.Data.ContainsKey("VidyoToken"))
            {
                deserializedNotificationMessage.VidyoToken = message.Data["VidyoToken"];
            }

            if (message.Data.ContainsKey("ConversationId"))
            {
                deserializedNotificationMessage.ConversationId = message.Data["ConversationId"];
            }

            if (message.Data.ContainsKey("SourceId"))
            {
                deserializedNotificationMessage.SourceId = message.Data["SourceId"];
            }

            if (message.Data.ContainsKey("TargetMessageId"))
            {
                deserializedNotificationMessage.TargetMessageId = message.Data["TargetMessageId"];
            }

            if (message.Data.ContainsKey("SourceDeviceUserType"))
            {
                deserializedNotificationMessage.SourceDeviceUserType = message.Data["SourceDeviceUserType"];
            }

            if (message.Data.ContainsKey("NotificationTargetId"))
            {
                deserializedNotificationMessage.NotificationTargetId = message.Data["NotificationTargetId"];
            }

            if (message.Data.ContainsKey("TargetDeviceUserType"))
            {
                deserializedNotificationMessage.TargetDeviceUserType = message.Data["TargetDeviceUserType"];
            }
            // bool.TryParse accepts "true" or "True" in any casing; anything else, such as "1" or
            // "yes", yields false.
            if (message.Data.ContainsKey("HasVideo"))
            {
                deserializedNotificationMessage.HasVideo = bool.TryParse(message.Data["HasVideo"], out var hasVideo) ? hasVideo : false;
            }

            // int.Parse throws on a non-numeric value; that exception is caught in
            // OnMessageReceived, so the whole message is dropped. A number with no matching enum
            // member is still cast without error, for example "99", and then matches no case in
            // the dispatch switch.
            if (message.Data.ContainsKey("MessageType"))
            {
                deserializedNotificationMessage.MessageType = (NotificationMessageType)int.Parse(message.Data["MessageType"]);
            }

            if (message.Data.ContainsKey("TimeStamp"))
            {
                // DateTime.Parse uses the device's current culture and throws on text it cannot
                // read. A string with a UTC or offset marker parses to local time, which
                // ToUniversalTime in the staleness check converts back.
                deserializedNotificationMessage.TimeStamp = DateTime.Parse(message.Data["TimeStamp"]);
            }

            if (message.Data.ContainsKey("IsPatientDebugMode"))
            {
                // The TryParse result is ignored on purpose, because a failed parse leaves the out
                // variable false, which then becomes the flag value.
                bool.TryParse(message.Data["IsPatientDebugMode"], out var isPatientDebug);
                deserializedNotificationMessage.IsPatientDebugMode = isPatientDebug;
            }
            if (message.Data.ContainsKey("IsProviderDebugMode"))
            {
                bool.TryParse(message.Data["IsProviderDebugMode"], out var isProviderDebug);
                deserializedNotificationMessage.IsProviderDebugMode = isProviderDebug;
            }
            return deserializedNotificationMessage;
        }

        // Decides between busy and ringing, and on the ringing path sets up the call, the UI and
        // the broadcasts, in an order that matters.
        void SendIncomingCallNotification(Common.DataModel.Models.NotificationMessage notificationMessage)
        {
            var callManager = MainActivity.UnityContainer.Resolve<ICallManager>();

            // If every tracked call has ended (Disconnected), the
            // dictionary is cleared so that leftover calls do not make the next incoming call look
            // busy.
            if (callManager.Calls?.Count > 0)
            {

                // Finished calls are cleared only when all of them are Disconnected. For example,
                // two Disconnected calls are cleared and the new call rings, while one Connected
                // call plus one Disconnected call leaves both in place and leads to busy.
                if (callManager.Calls?.Values.All(x => x.CallState == CallState.Disconnected) == true)
                {
                    callManager.Calls.Clear();
                }
            }


            // Any call still tracked at this point counts as busy. Its id and state are logged,
            // the caller is told through IncomingCallBusy, and nothing rings or is registered.
            if (callManager.Calls?.Count > 0)
            {
                string callids = string.Join(",", callManager.Calls.Values.Select(x => $"{x.Id} - {x.CallState}"));

                MainActivity.UnityContainer.Resolve<ILogger>().LogMessage(LogLevel.Information, Helpers.Constants.MODULE_NAME,
                    nameof(FireMessagingService), "Busy call Logs: " + callids);

                SendIncomingCallBusyNotification(notificationMessage);
                return;
            }


            // TargetMessagingID is stored on the shared call manager before the duplicate check,
            // so it is updated even if the conversation is already tracked.
            callManager.TargetMessagingID = notificationMessage.TargetMessageId;
            if (callManager.Calls.ContainsKey(notificationMessage.ConversationId))
            {
                return;
            }

            // The new Call is keyed by ConversationId and marked incoming by IsSource = false.
            // Destination and Target both come from NotificationTargetId, and the other party's
            // display name is a fixed string rather than a value from the message.
            var call = new Connectivity.Call(notificationMessage.ConversationId)
            {
                CallState = CallState.Requested,
                Source = notificationMessage.SourceId,
                Destination = notificationMessage.NotificationTargetId,
                IsSource = false,
                HasVideo = notificationMessage.HasVideo,
                OtherEndName = "Brightwater Care",
                VideoToken = notificationMessage.VidyoToken,
                TargetPlatform = notificationMessage.TargetPlatform,
                SourcePlatform = notificationMessage.SourcePlatform,
                Target = notificationMessage.NotificationTargetId,
                SourceMessageId = notificationMessage.SourceMessageId,
                TargetMessageId = notificationMessage.TargetMessageId,
                IsPatientDebugMode = notificationMessage.IsPatientDebugMode,
                IsProviderDebugMode = notificationMessage.IsProviderDebugMode,
            };

            // The call must be registered before it rings, so that lookups by conversation id made
            // by later messages (such as ConnectionDisconnected) and by the intent receivers can find
            // it.
            callManager.Calls.Add(call.Id, call);

            // The state moves from Requested to RingingOnOtherEnd only after the call is in the
            // dictionary, and then the view model's ring command is run with the same id.
            call.CallState = CallState.RingingOnOtherEnd;

            MainActivity.UnityContainer.Resolve<InProgressCallViewModel>().RingForIncomingCallCommand.Execute(call.Id);

            // This assignment must come before OnShowIncomingCallUi and GetIncomingCallIntent. If
            // it came later, the serialized CurrentCallDetails in every intent would describe the
            // previous call, or be null.
            CurrentCallDetails = call;
            OnShowIncomingCallUi(notificationMessage.ConversationId, "Brightwater Care");
            // Besides the notification, a separate one-shot ringing broadcast is fired
            // immediately, built from its own PendingIntent with a fresh request code.
            GetIncomingCallIntent(notificationMessage.ConversationId).Send();

        }


        // Failures here are logged with the tag "TelecomConnection" rather than the class name.
        // The exception does not reach SendIncomingCallNotification, so the ringing broadcast is
        // still sent.
        private void OnShowIncomingCallUi(string callId, string callerDisplayName)
        {               
            try
            {
                var incomingCallIntent = GetIncomingCallIntent(callId);
                var answerCallIntent = GetAnswerCallIntent(callId);
                var rejectCallIntent = GetRejectCallIntent(callId);

                // On Android 8.0 and later, the INCOMING_CALLS channel must already exist on the
                // device, or the system does not show the notification.
                var builder = new NotificationCompat.Builder(this, Constants.NotificationChannels.INCOMING_CALLS);
                builder.SetOngoing(true);
                builder.SetAutoCancel(false);
                builder.SetOnlyAlertOnce(false);
                builder.SetPriority((int)NotificationPriority.Max);
                // The notification removes itself after 60000 ms, which is 60 seconds, if nothing
                // cancels it sooner through DismissNotification.
                builder.SetTimeoutAfter(60000);
                builder.SetVisibility((int)NotificationVisibility.Public);
                builder.SetContentIntent(incomingCallIntent);
                // The content tap and the full-screen launch share one PendingIntent. Because it
                // is OneShot, only the first of them can deliver the ringing broadcast.
                builder.SetFullScreenIntent(incomingCallIntent, true);

                builder.SetSmallIcon(Resource.Drawable.AppLogo);
                builder.SetContentTitle("Incoming Call");
                builder.SetContentText("Incoming Call from " + callerDisplayName);

                // Reject and Answer buttons are added only when the keyguard is unlocked. On the
                // lock screen, the notification offers just the content and full-screen intent.
                KeyguardManager myKM = (KeyguardManager)ApplicationContext.GetSystemService(Context.KeyguardService);

                //if keypad is not locked
                if (!myKM.IsKeyguardLocked)
                {
                    builder.AddAction(new AndroidX.Core.App.NotificationCompat.Action(1, "Reject", rejectCallIntent));
                    builder.AddAction(new AndroidX.Core.App.NotificationCompat.Action(1, "Answer", answerCallIntent));
                }

                var notification = builder.Build();
                // NoClear is added to the flags that Build set, including the ongoing flag.
                notification.Flags |= NotificationFlags.NoClear;

                var manager = (NotificationManager)GetSystemService(NotificationService);

                // Posting under the fixed Keys.NotificationID replaces any earlier incoming-call
                // notification. It is also the id that DismissNotification cancels.
                manager.Notify(Common.Business.Constants.Keys.NotificationID, notification);

            }
            catch (Exception ex)
            {
                MainActivity.UnityContainer.Resolve<ILogger>().LogException(LogLevel.Warning, Helpers.Constants.MODULE_NAME,
                        "TelecomConnection", ex);
            }
        }

        // Builds an explicit broadcast to IncomingCallBroadcastReceiver carrying the call id as
        // ConnectionGuid and the serialized CurrentCallDetails.
        private PendingIntent GetIncomingCallIntent(string callId)
        {
            var intent = new Intent(IncomingCallRingingIntent);
            intent.SetFlags(ActivityFlags.NewTask);
            intent.SetClass(this, typeof(IncomingCallBroadcastReceiver));
            intent.PutExtra("ConnectionGuid", callId);
            intent.PutExtra("CurrentCallDetails", Newtonsoft.Json.JsonConvert.SerializeObject(CurrentCallDetails));

            // A random request code keeps this PendingIntent from matching and reusing an existing
            // one with the same action and target class. OneShot lets it fire only once.
            return PendingIntent.GetBroadcast(this, new Random().Next(), intent, PendingIntentFlags.OneShot);
        }

        private PendingIntent GetAnswerCallIntent(string callId)
        {
            // The answer intent also repeats its action in a "CallIntents" extra, so the receiver
            // can read which button was pressed from the extras.
            var intent = new Intent(IncomingCallAnswerIntent);
            intent.SetFlags(ActivityFlags.SingleTop);
            intent.SetClass(this, typeof(IncomingCallBroadcastReceiver));
            intent.PutExtra("ConnectionGuid", callId);
            intent.PutExtra("CurrentCallDetails", Newtonsoft.Json.JsonConvert.SerializeObject(CurrentCallDetails));
            intent.PutExtra("CallIntents", IncomingCallAnswerIntent);

            return PendingIntent.GetBroadcast(this, new Random().Next(), intent, PendingIntentFlags.OneShot);
        }

        private PendingIntent GetRejectCallIntent(string callId)
        {
            // The decline intent mirrors the answer intent, with the decline action in both the
            // intent action and the "CallIntents" extra.
            var intent = new Intent(IncomingCallDeclineIntent);
            intent.SetFlags(ActivityFlags.SingleTop);
            intent.SetClass(this, typeof(IncomingCallBroadcastReceiver));
            intent.PutExtra("ConnectionGuid", callId);
            intent.PutExtra("CurrentCallDetails", Newtonsoft.Json.JsonConvert.SerializeObject(CurrentCallDetails));
            intent.PutExtra("CallIntents", IncomingCallDeclineIntent);

            return PendingIntent.GetBroadcast(this, new Random().Next(), intent, PendingIntentFlags.OneShot);
        }

        // Builds a Call from the message in the same way as the ringing path, but never adds it to
        // Calls. It is handed only to IncomingCallBusy. As async void, its failures are not seen
        // by OnMessageReceived.
        async void SendIncomingCallBusyNotification(Common.DataModel.Models.NotificationMessage notificationMessage)
        {
            var callManager = MainActivity.UnityContainer.Resolve<ICallManager>();

            var busyCall = new Connectivity.Call(notificationMessage.ConversationId)
            {
                CallState = CallState.Requested,
                Source = notificationMessage.SourceId,
                Destination = notificationMessage.NotificationTargetId,
                IsSource = false,
                HasVideo = notificationMessage.HasVideo,
                OtherEndName = "Brightwater Care",
                VideoToken = notificationMessage.VidyoToken,
                TargetPlatform = notificationMessage.TargetPlatform,
                SourcePlatform = notificationMessage.SourcePlatform,
                Target = notificationMessage.NotificationTargetId,
                SourceMessageId = notificationMessage.SourceMessageId,
                TargetMessageId = notificationMessage.TargetMessageId,
                IsPatientDebugMode = notificationMessage.IsPatientDebugMode,
                IsProviderDebugMode = notificationMessage.IsProviderDebugMode,
            };
            await callManager.IncomingCallBusy(busyCall);

        }
        // This is static and takes a Context, so any component can cancel the incoming-call
        // notification. The id must match the one used in OnShowIncomingCallUi.
        static void DismissNotification(Context context)
        {
            var notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);
            notificationManager.Cancel(Common.Business.Constants.Keys.NotificationID);
        }

        // The wake lock is created once and stored in the static MainActivity._screenWakeLock,
        // where the activity can also reach it. Later calls only re-acquire the lock.
        void WakeScreenUp()
        {
            if (MainActivity._screenWakeLock != null)
            {
                AcquireScreenWakeLock();
                return;
            }
            InitializeScreenWakeLock();
            AcquireScreenWakeLock();
        }

        void InitializeScreenWakeLock()
        {
            var powerManager = (PowerManager)GetSystemService(PowerService);
            // ScreenBright combined with AcquireCausesWakeup turns the screen on when the lock is
            // acquired, not only keeping it on.
            MainActivity._screenWakeLock = powerManager.NewWakeLock(WakeLockFlags.ScreenBright | WakeLockFlags.AcquireCausesWakeup, "My Tag");
        }

        // Releasing before acquiring keeps the reference-counted lock from stacking holds. The
        // 6000 ms acquire then gives a fresh six-second window, after which the system releases
        // the lock.
        void AcquireScreenWakeLock()
        {
            //if Already Screen is On Release it.
            if (MainActivity._screenWakeLock.IsHeld)
                MainActivity._screenWakeLock.Release();
            //Hold Screen ,wait for user Interaction 
            MainActivity._screenWakeLock.Acquire(6000);
        }
    }
}
