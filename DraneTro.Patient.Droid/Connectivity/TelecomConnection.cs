/*
 * A self-managed telecom connection for one call, known by Id. Each telecom callback (answer,
 * reject, disconnect, hold, unhold) becomes an explicit broadcast to
 * IncomingCallBroadcastReceiver, carrying the Id in "ConnectionGuid" and an action name in
 * "CallIntents". OnShowIncomingCallUi posts the incoming-call notification, whose tap,
 * full-screen, answer and reject actions are the same broadcast pending intents. Context must be
 * set before any callback runs, because every intent and the notification depend on it;
 * TelecomConnectionService sets it to itself on creation. Exceptions in callbacks are logged, not
 * rethrown.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Runtime;
using Android.Telecom;
using AndroidX.Core.App;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.DataModel;
using DraneTro.Patient.Droid.Constants;
using Unity;
using static DraneTro.Patient.Droid.Constants.CallIntents;

namespace DraneTro.Patient.Droid.Connectivity
{
    using Constants = DraneTro.Patient.Droid.Helpers.Constants;

    public class TelecomConnection : Connection
    {
        /// <summary>
        /// Can only be set from outside; the service assigns itself here.
        /// </summary>
        internal Context Context { private get; set; }
        /// <summary>
        /// Also the key of this call in ICallManager.Calls and the "ConnectionGuid" the receiver
        /// looks up. It is the conversation id for incoming calls and a newly generated id for
        /// outgoing ones.
        /// </summary>
        public string Id { get; }

        public TelecomConnection(string id)
        {
            Id = id;
        }

        /// <summary>
        /// Sends the answer pending intent with a fill-in intent. The pending intent keeps its own
        /// answer action, so the receiver handles this as an answer and forwards it to
        /// MainActivity.
        /// </summary>
        public override void OnAnswer()
        {
            try
            {
                var answerCallIntent = new Intent(IncomingCallAnswerIntent);
                answerCallIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.NoUserAction | ActivityFlags.ClearTask);
                answerCallIntent.SetClass(Context, typeof(IncomingCallBroadcastReceiver));
                answerCallIntent.PutExtra("ConnectionGuid", Id);
                answerCallIntent.PutExtra("CallIntents", IncomingCallAnswerIntent);
                GetAnswerCallIntent().Send(Context, Result.Ok, answerCallIntent);
            }
            catch (Exception e)
            {
                MainActivity.UnityContainer.Resolve<ILogger>().LogException(LogLevel.Error, Constants.MODULE_NAME, nameof(TelecomConnection), e);
            }
        }

        /// <summary>
        /// videoState is not read. The answer broadcast goes out through the same pending intent as
        /// in OnAnswer(), so the receiver still takes its answer branch.
        /// </summary>
        public override void OnAnswer([GeneratedEnum] VideoProfileState videoState)
        {
            try
            {
                var answerCallIntent = new Intent(IncomingCallAnswerIntent);
                answerCallIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.NoUserAction | ActivityFlags.ClearTask);
                answerCallIntent.SetClass(Context, typeof(IncomingCallBroadcastReceiver));
                answerCallIntent.PutExtra("ConnectionGuid", Id);
                answerCallIntent.PutExtra("CallIntents", IncomingCallDeclineIntent);
                GetAnswerCallIntent().Send(Context, Result.Ok, answerCallIntent);
            }
            catch (Exception e)
            {
                MainActivity.UnityContainer.Resolve<ILogger>().LogException(LogLevel.Error, Constants.MODULE_NAME, nameof(TelecomConnection), e);
            }
        }

        /// <summary>
        /// The disconnect, hold and unhold actions are not in the receiver's filter. Disconnect is
        /// sent through the reject pending intent, which already carries the decline action; hold
        /// and unhold are broadcast with their own actions, which the receiver leaves alone.
        /// </summary>
        public override void OnDisconnect()
        {
            try
            {
                var disconnectCallIntent = new Intent(IncomingCallDisconnectIntent);
                disconnectCallIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.NoUserAction | ActivityFlags.ClearTask);
                disconnectCallIntent.SetClass(Context, typeof(IncomingCallBroadcastReceiver));
                disconnectCallIntent.PutExtra("ConnectionGuid", Id);
                disconnectCallIntent.PutExtra("CallIntents", IncomingCallDisconnectIntent);
                // Through the decline branch, the receiver cancels the notification, rejects the
                // call by Id and pops the page.
                GetRejectCallIntent().Send(Context, Result.Ok, disconnectCallIntent);
            }
            catch (Exception e)
            {
                MainActivity.UnityContainer.Resolve<ILogger>().LogException(LogLevel.Error, Constants.MODULE_NAME, nameof(TelecomConnection), e);
            }
        }

        public override void OnHold()
        {
            try
            {
                var holdCallIntent = new Intent(IncomingCallPutOnHoldIntent);
                holdCallIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.NoUserAction | ActivityFlags.ClearTask);
                holdCallIntent.SetClass(Context, typeof(IncomingCallBroadcastReceiver));
                holdCallIntent.PutExtra("ConnectionGuid", Id);
                holdCallIntent.PutExtra("CallIntents", IncomingCallPutOnHoldIntent);
                // A one-shot broadcast pending intent, created and sent at once. The random
                // request code makes it unlikely to match an earlier pending intent with an equal
                // intent, which would otherwise be reused.
                PendingIntent.GetBroadcast(Context, new Random().Next(), holdCallIntent, PendingIntentFlags.OneShot).Send();
            }
            catch (Exception e)
            {
                MainActivity.UnityContainer.Resolve<ILogger>().LogException(LogLevel.Error, Constants.MODULE_NAME, nameof(TelecomConnection), e);
            }
        }

        public override void OnUnhold()
        {
            try
            {
                var unholdCallIntent = new Intent(IncomingCallRemoveFromHoldIntent);
                unholdCallIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.NoUserAction | ActivityFlags.ClearTask);
                unholdCallIntent.SetClass(Context, typeof(IncomingCallBroadcastReceiver));
                unholdCallIntent.PutExtra("ConnectionGuid", Id);
                unholdCallIntent.PutExtra("CallIntents", IncomingCallRemoveFromHoldIntent);
                // Same pattern as OnHold, with the remove-from-hold action.
                PendingIntent.GetBroadcast(Context, new Random().Next(), unholdCallIntent, PendingIntentFlags.OneShot).Send();
            }
            catch (Exception e)
            {
                MainActivity.UnityContainer.Resolve<ILogger>().LogException(LogLevel.Error, Constants.MODULE_NAME, nameof(TelecomConnection), e);
            }
        }

        /// <summary>
        /// Goes through the decline branch of the receiver. It is also called by the service's
        /// 60-second no-answer timer.
        /// </summary>
        public override void OnReject()
        {
            try
            {
                var declineCallIntent = new Intent(IncomingCallDeclineIntent);
                declineCallIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.NoUserAction | ActivityFlags.ClearTask);
                declineCallIntent.SetClass(Context, typeof(IncomingCallBroadcastReceiver));
                declineCallIntent.PutExtra("ConnectionGuid", Id);
                declineCallIntent.PutExtra("CallIntents", IncomingCallDeclineIntent);
                GetRejectCallIntent().Send(Context, Result.Ok, declineCallIntent);
            }
            catch (Exception e)
            {
                MainActivity.UnityContainer.Resolve<ILogger>().LogException(LogLevel.Error, Constants.MODULE_NAME, nameof(TelecomConnection), e);
            }
        }

        /// <summary>
        /// The reply text goes in a "ReplyMessage" extra; otherwise this is the same decline path
        /// as OnReject().
        /// </summary>
        public override void OnReject(string replyMessage)
        {
            try
            {
                var declineCallIntent = new Intent(IncomingCallDeclineIntent);
                declineCallIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.NoUserAction | ActivityFlags.ClearTask);
                declineCallIntent.SetClass(Context, typeof(IncomingCallBroadcastReceiver));
                declineCallIntent.PutExtra("ConnectionGuid", Id);
                declineCallIntent.PutExtra("ReplyMessage", replyMessage);
                declineCallIntent.PutExtra("CallIntents", IncomingCallDeclineIntent);
                GetRejectCallIntent().Send(Context, Result.Ok, declineCallIntent);
            }
            catch (Exception e)
            {
                MainActivity.UnityContainer.Resolve<ILogger>().LogException(LogLevel.Error, Constants.MODULE_NAME, nameof(TelecomConnection), e);
            }
        }

        /// <summary>
        /// Builds and posts the ringing notification, then calls the base. The notification is
        /// ongoing, so the user cannot swipe it away; it is high priority and alerts on every
        /// update. Both tapping it and its full-screen intent send the ringing broadcast, which the
        /// receiver turns into a MainActivity launch.
        /// </summary>
        public override void OnShowIncomingCallUi()
        {
            try
            {
                var incomingCallIntent = GetIncomingCallIntent();
                var answerCallIntent = GetAnswerCallIntent();
                var rejectCallIntent = GetRejectCallIntent();
                var notificationBuilder = new NotificationCompat.Builder(Context, NotificationChannels.INCOMING_CALLS);
                notificationBuilder.SetOngoing(true); 
                notificationBuilder.SetOnlyAlertOnce(false);
                notificationBuilder.SetPriority((int)NotificationPriority.High);
                // 60 * 1000 ms = 60 s, the same length as the unanswered-call timer in
                // TelecomConnectionService, so the notification goes away around the time the call
                // is rejected.
                notificationBuilder.SetTimeoutAfter(60 * 1000);
                notificationBuilder.SetContentIntent(incomingCallIntent);
                notificationBuilder.SetFullScreenIntent(incomingCallIntent, true);
                notificationBuilder.SetSmallIcon(Resource.Drawable.icon);
                notificationBuilder.SetContentTitle("Incoming Call");
                // CallerDisplayName is whatever the service set on this connection before the UI
                // is shown.
                notificationBuilder.SetContentText("Incoming Call from " + CallerDisplayName);
                notificationBuilder.AddAction(new NotificationCompat.Action(1, "Reject", rejectCallIntent));
                notificationBuilder.AddAction(new NotificationCompat.Action(1, "Answer", answerCallIntent));
                var notification = notificationBuilder.Build();

                var notificationManager = (NotificationManager)Context.GetSystemService(Context.NotificationService);
                // Posted under the same id that the receiver's DismissNotification cancels, so a
                // later call's notification replaces this one instead of stacking.
                notificationManager.Notify(Keys.NotificationID, notification);

                base.OnShowIncomingCallUi();
            }
            catch (Exception e)
            {
                MainActivity.UnityContainer.Resolve<ILogger>().LogException(LogLevel.Error, Constants.MODULE_NAME, nameof(TelecomConnection), e);
            }
        }

        /// <summary>
        /// Unlike the receiver's activity intents, these three builders make one-shot broadcast
        /// pending intents aimed explicitly at IncomingCallBroadcastReceiver, each with a random
        /// request code, so every call gets fresh pending intents.
        /// </summary>
        private PendingIntent GetIncomingCallIntent()
        {
            var incomingCallIntent = new Intent(IncomingCallRingingIntent);
            incomingCallIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.NoUserAction | ActivityFlags.ClearTask);
            incomingCallIntent.SetClass(Context, typeof(IncomingCallBroadcastReceiver));
            incomingCallIntent.PutExtra("ConnectionGuid", Id);

            return PendingIntent.GetBroadcast(Context, new Random().Next(), incomingCallIntent, PendingIntentFlags.OneShot);
        }

        /// <summary>
        /// The "CallIntents" extra repeats the action for MainActivity once the receiver forwards
        /// the intent.
        /// </summary>
        private PendingIntent GetAnswerCallIntent()
        {
            var answerCallIntent = new Intent(IncomingCallAnswerIntent);
            answerCallIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.NoUserAction | ActivityFlags.ClearTask);
            answerCallIntent.SetClass(Context, typeof(IncomingCallBroadcastReceiver));
            answerCallIntent.PutExtra("ConnectionGuid", Id);
            answerCallIntent.PutExtra("CallIntents", IncomingCallAnswerIntent);

            return PendingIntent.GetBroadcast(Context, new Random().Next(), answerCallIntent, PendingIntentFlags.OneShot);
        }

        /// <summary>
        /// Used for the Reject notification action and by OnReject and OnDisconnect, so all three
        /// end in the receiver's decline branch.
        /// </summary>
        private PendingIntent GetRejectCallIntent()
        {
            var declineCallIntent = new Intent(IncomingCallDeclineIntent);
            declineCallIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.NoUserAction | ActivityFlags.ClearTask);
            declineCallIntent.SetClass(Context, typeof(IncomingCallBroadcastReceiver));
            declineCallIntent.PutExtra("ConnectionGuid", Id);
            declineCallIntent.PutExtra("CallIntents", IncomingCallDeclineIntent);

            return PendingIntent.GetBroadcast(Context, new Random().Next(), declineCallIntent, PendingIntentFlags.OneShot);
        }
    }
}
