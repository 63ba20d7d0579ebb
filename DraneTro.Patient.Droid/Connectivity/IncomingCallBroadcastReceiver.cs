/*
 * Receives the ringing, answer and decline broadcasts for one incoming call and acts on them.
 * Answer and ringing are forwarded to MainActivity through activity pending intents, with the
 * received intent passed as fill-in so its extras travel along. Decline cancels the call
 * notification, settles on a call id, rejects that call through the call manager and pops the
 * current page. All services come from MainActivity.UnityContainer. Any exception is logged and
 * swallowed, so a broadcast never crashes the app.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.DataModel.Models;
using DraneTro.Patient.Droid.Constants;
using Unity;
using static DraneTro.Patient.Droid.Constants.CallIntents;

namespace DraneTro.Patient.Droid.Connectivity
{
    using Constants = DraneTro.Patient.Droid.Helpers.Constants;

    /// <summary>
    /// Not exported, so only broadcasts from this app reach it, such as the explicit pending
    /// intents built in TelecomConnection. The filter lists just the three actions that OnReceive
    /// has a case for.
    /// </summary>
    [BroadcastReceiver(Name = "DraneTro.Patient.Droid.Connectivity.IncomingCallBroadcastReceiver", Exported = false)]
    [IntentFilter(new [] { IncomingCallRingingIntent, IncomingCallAnswerIntent, IncomingCallDeclineIntent })]
    public class IncomingCallBroadcastReceiver : BroadcastReceiver
    {
        private const Screenstate screenStateFlags = Screenstate.DismissKeyguard 
                                                   | Screenstate.ShowWhenLocked 
                                                   | Screenstate.TurnScreenOn;

        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                // The id comes from the "ConnectionGuid" extra set by TelecomConnection. An intent
                // with no extras has null Extras, and the resulting exception is caught below.
                var callGuid = intent.Extras.GetString("ConnectionGuid");
                // Dispatches on the intent's action, not on the "CallIntents" extra. Any other
                // action matches no case and does nothing.
                switch (intent.Action)
                {
                    case IncomingCallAnswerIntent:
                        MainActivity.UnityContainer.Resolve<ILogger>()
                            .LogMessage(LogLevel.Information, Constants.MODULE_NAME, nameof(IncomingCallBroadcastReceiver), $"Sending acccept call intent for call with ID {callGuid}.");
                        // The notification is cancelled only after the activity intent has been
                        // sent.
                        GetAnswerCallIntent(context).Send(context, Result.Ok, intent);
                        DismissNotification(context);                       
                        break;
                    case IncomingCallDeclineIntent:
                        DismissNotification(context);
                        var callManager = MainActivity.UnityContainer.Resolve<ICallManager>();
                        // Fallback when the guid is unknown but calls exist: the current call's id
                        // is used, or else the first entry's key. Example: Calls holds only "a",
                        // the guid is "b" and there is no current call, so "a" is rejected. When
                        // Calls is empty the fallback is skipped and the check below fails.
                        if (!callManager.Calls.ContainsKey(callGuid) && callManager.Calls.Any())
                        {
                            MainActivity.UnityContainer.Resolve<ILogger>()
                                .LogMessage(LogLevel.Warning, Constants.MODULE_NAME, nameof(IncomingCallBroadcastReceiver), $"Could not find call with guid {callGuid}.");
                            callGuid = callManager.CurrentCall != null
                                ? callManager.CurrentCall.Id
                                : callManager.Calls.First().Key;
                            MainActivity.UnityContainer.Resolve<ILogger>()
                                .LogMessage(LogLevel.Warning, Constants.MODULE_NAME, nameof(IncomingCallBroadcastReceiver), $"Using guid {callGuid} instead.");
                        }

                        // Rejects only when an id remains and the call manager still holds it;
                        // otherwise it just logs a warning.
                        if (!string.IsNullOrWhiteSpace(callGuid) && callManager.Calls.ContainsKey(callGuid))
                        {
                            MainActivity.UnityContainer.Resolve<ILogger>()
                                .LogMessage(LogLevel.Information, Constants.MODULE_NAME, nameof(IncomingCallBroadcastReceiver), $"Rejecting call with ID {callGuid}.");
                            callManager.IncomingCallReject(callGuid, false);
                        }
                        else
                        {
                            MainActivity.UnityContainer.Resolve<ILogger>()
                                .LogMessage(LogLevel.Warning, Constants.MODULE_NAME, nameof(IncomingCallBroadcastReceiver), $"Call with ID {callGuid} not present in the list of calls.");
                        }
                        
                        // The page is popped whether or not a call was rejected.
                        var currentDevice = MainActivity.UnityContainer.Resolve<Device>(Keys.CurrentDevice);
                        MainActivity.UnityContainer.Resolve<INavigationHelper>().PopPage(currentDevice);
                        break;
                    case IncomingCallRingingIntent:
                        MainActivity.UnityContainer.Resolve<ILogger>()
                            .LogMessage(LogLevel.Information, Constants.MODULE_NAME, nameof(IncomingCallBroadcastReceiver), $"Sending ringing call intent for call with ID {callGuid}.");
                        GetRingingCallIntent(context).Send(context, Result.Ok, intent);
                        break;
                }
            }
            catch (Exception e)
            {
                MainActivity.UnityContainer.Resolve<ILogger>()
                    .LogException(LogLevel.Error, Constants.MODULE_NAME, nameof(IncomingCallBroadcastReceiver), e);
            }
        }

        // Cancels the one notification under Keys.NotificationID, the id
        // TelecomConnection.OnShowIncomingCallUi posts with.
        private static void DismissNotification(Context context)
        {
            var notificationManager = (NotificationManager) context.GetSystemService(Context.NotificationService);

            notificationManager.Cancel(Keys.NotificationID);
        }

        // Activity pending intent with a fixed request code from ActivityRequestCode and flags 0.
        // SingleTop lets an existing top MainActivity take the intent instead of starting a new
        // instance, and the "CallIntents" extra names the action for MainActivity.
        private static PendingIntent GetAnswerCallIntent(Context context)
        {
            var answerCallIntent = new Intent(IncomingCallAnswerIntent);
            answerCallIntent.SetFlags(ActivityFlags.SingleTop);
            answerCallIntent.SetClass(context, typeof(MainActivity));
            answerCallIntent.PutExtra("CallIntents", IncomingCallAnswerIntent);
            return PendingIntent.GetActivity(context, (int) ActivityRequestCode.IncomingCallAnswerIntent, answerCallIntent, 0);
        }

        // Same shape as the answer intent but with its own request code, so the two pending
        // intents stay distinct. It also adds BroughtToFront and carries no "CallIntents" extra.
        private static PendingIntent GetRingingCallIntent(Context context)
        {
            var ringingCallIntent = new Intent(IncomingCallRingingIntent);
            ringingCallIntent.SetFlags(ActivityFlags.BroughtToFront | ActivityFlags.SingleTop);
            ringingCallIntent.SetClass(context, typeof(MainActivity));
            return PendingIntent.GetActivity(context, (int)ActivityRequestCode.IncomingCallRingingIntent, ringingCallIntent, 0);
        }
    }
}
