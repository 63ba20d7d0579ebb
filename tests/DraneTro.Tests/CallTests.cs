/*
 * These tests drive the app's incoming and outgoing video calls from end to end. `Ring` signs
 * patient 1001 in, has the backend place a provider call, delivers that push through the emulator
 * and waits for the ringing call screen. `Answer` builds on it by pressing accept and waiting for
 * the video connector. Each test then checks what the server recorded through `Backend.Events`,
 * along with call-manager state, `Connector.Current`, notifications and window flags. Each test
 * first calls `Phone.OpenSignedIn`, whose `Phone.Open` clears the calls, the current call and the
 * connector that earlier tests left behind.
 */
using System.Linq;
using System.Threading.Tasks;
using Android;
using Android.Telecom;
using Android.Views;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.Business.ViewModels;
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using DraneTro.Common.MobileUI.Views;
using DraneTro.Patient.Droid.Connectivity;
using DraneTro.Patient.MobileUI.Views;
using Newtonsoft.Json;
using VidyoClient;
using Xunit;

namespace DraneTro.Tests
{
    public class CallTests
    {
        /// <summary>
        /// The three screen-state flags are cast to window flags so tests can mask the window's
        /// flags with them. A masked result equal to this constant means all three are set, and
        /// zero means all three are cleared, whatever other flags the window has.
        /// </summary>
        private const WindowManagerFlags CallScreenFlags = (WindowManagerFlags)(Screenstate.ShowWhenLocked | Screenstate.KeepScreenOn | Screenstate.TurnScreenOn);

        /// <summary>
        /// This re-reads the top page's binding context on every access, so the cast throws if the
        /// top page is not bound to `InProgressCallViewModel`. Use it only once `Ring` or `Answer`
        /// has reached the call screen.
        /// </summary>
        private static InProgressCallViewModel CallScreen => (InProgressCallViewModel)Phone.Screen.BindingContext;

        /// <summary>
        /// Patient 1001 is signed in and the provider's call rings on the call screen.
        /// </summary>
        private static async Task<string> Ring()
        {
            await Phone.OpenSignedIn("1001");
            // The returned dictionary holds the push data as the app receives it, with every value
            // as a string.
            var push = await Backend.ProviderCall("1001");
            await Emulator.DeliverPush(push);
            // This polls every 50 ms and throws once more than 10 seconds have passed. It needs
            // both the call page on top and its view model reporting ringing.
            await Phone.Until(() => Phone.Screen is InProgressCallPage && CallScreen.IsRinging, "the ringing call screen");
            // The conversation id keys both the backend's event record and the call manager's
            // `Calls`.
            return push["ConversationId"];
        }

        private static async Task<string> Answer()
        {
            var conversationId = await Ring();
            // Accepting goes through the bound command on the main thread, as a tap on the screen
            // would.
            Phone.Press(CallScreen.AcceptCallCommand);
            await Phone.Until(() => Connector.Current.IsConnected, "the video connection");
            return conversationId;
        }

        [Fact]
        public async Task APushRingsWithANotificationAndTheCallScreenAndASecondOneIsBusy()
        {
            var conversationId = await Ring();

            // The server records events as "kind code" lines and may lag behind the screen, so the
            // test polls rather than asserting straight away.
            await Phone.Until(() => Backend.Events(conversationId).Contains("response RingingOnOtherEnd"), "ringing at the server");
            Assert.Contains(Phone.Notifications.GetActiveNotifications(), n => n.Id == Keys.NotificationID);
            Assert.Equal(CallState.RingingOnOtherEnd, Phone.CallManager.Calls[conversationId].CallState);
            // Masking with `CallScreenFlags` ignores unrelated window flags; equality shows all
            // three screen flags are on while ringing.
            Assert.Equal(CallScreenFlags, Phone.Activity.Window.Flags & CallScreenFlags);
            // Back must not leave a ringing call: the call screen stays on top.
            Emulator.PressBack();
            Assert.IsType<InProgressCallPage>(Phone.Screen);

            // A second provider call to the same patient while the first still rings.
            var second = await Backend.ProviderCall("1001");
            await Emulator.DeliverPush(second);
            await Phone.Until(() => Backend.Events(second["ConversationId"]).Contains("response Busy"), "the second call answered busy");
            // Comparing against a one-element array checks both count and content, so the busy
            // call was never added to the call manager.
            Assert.Equal(new[] { conversationId }, Phone.CallManager.Calls.Keys);
        }

        [Fact]
        public async Task AnsweringFromTheNotificationConnectsTheVideo()
        {
            var conversationId = await Ring();
            // `Single` throws unless exactly one active notification carries the call's
            // notification id.
            var notification = Phone.Notifications.GetActiveNotifications().Single(n => n.Id == Keys.NotificationID).Notification;

            // This sends the same pending intent that tapping the notification's "Answer" action
            // would.
            notification.Actions.Single(a => a.Title == "Answer").ActionIntent.Send();

            await Phone.Until(() => Connector.Current.IsConnected, "the video connection");
            Assert.Contains("response Accepted", Backend.Events(conversationId));
            Assert.Equal(conversationId, Connector.Current.ResourceId);
            Assert.Equal("Jane Doe", Connector.Current.DisplayName);
            // After answering from the notification, the camera, microphone and speaker all start
            // unmuted.
            Assert.False(Connector.Current.CameraPrivacy || Connector.Current.MicrophonePrivacy || Connector.Current.SpeakerPrivacy);
            // The ringing notification is removed once the call is answered.
            Assert.Empty(Phone.Notifications.GetActiveNotifications());
            Assert.False(CallScreen.IsRinging);
            Assert.Equal(2, Phone.Screen.Navigation.NavigationStack.Count);
        }

        [Fact]
        public async Task DecliningRejectsTheCallAndGoesBack()
        {
            var conversationId = await Ring();

            // Declining goes through the bound decline command on the main thread.
            Phone.Press(CallScreen.DeclineCallCommand);

            await Phone.Until(() => Phone.Screen is PatientHomeView, "the appointments");
            await Phone.Until(() => Backend.Events(conversationId).Contains("response Declined"), "the rejection at the server");
            Assert.Empty(Phone.Notifications.GetActiveNotifications());
            // No call entry is left in the call manager after declining.
            Assert.Empty(Phone.CallManager.Calls);
        }

        [Fact]
        public async Task TheCallButtonsSwitchTheDevices()
        {
            await Answer();
            // The view model is captured once, so the presses and the later asserts all use the
            // same instance.
            var callScreen = CallScreen;

            // Each toggle is pressed once from the all-on state after answering, so each should
            // end off, both in the connector's privacy flags and in the view model.
            Phone.Press(callScreen.MicrophoneCommand);
            Phone.Press(callScreen.CameraCommand);
            Phone.Press(callScreen.SpeakerCommand);
            Phone.Press(callScreen.SwitchCameraCommand);

            Assert.True(Connector.Current.MicrophonePrivacy && Connector.Current.CameraPrivacy && Connector.Current.SpeakerPrivacy);
            Assert.False(callScreen.IsMicrophoneOn || callScreen.IsCameraOn || callScreen.IsSpeakerOn);
            // A single camera switch leaves the connector on camera index 1.
            Assert.Equal(1, Connector.Current.CameraIndex);
        }

        [Fact]
        public async Task EndingTheCallReportsItAndGoesHome()
        {
            var conversationId = await Answer();

            Phone.Press(CallScreen.EndCallCommand);

            await Phone.Until(() => Phone.Screen is PatientHomeView, "the appointments");
            // Ending the call locally is reported to the server as a HangUp disconnect.
            Assert.Contains("disconnect HangUp", Backend.Events(conversationId));
            Assert.False(Connector.Current.IsConnected);
            // A masked value of zero shows that all three screen flags were cleared when the call
            // screen left.
            Assert.Equal((WindowManagerFlags)0, Phone.Activity.Window.Flags & CallScreenFlags);
        }

        [Fact]
        public async Task TheProvidersResponseEndsTheCall()
        {
            var conversationId = await Answer();
            // A fresh provider push serves only as a template. Its conversation id is overwritten
            // with the answered call's id, and its message type with the integer value of
            // `ConnectionDisconnected` as a string, matching the string-valued push data.
            var response = await Backend.ProviderCall("1001");
            response["ConversationId"] = conversationId;
            response["MessageType"] = ((int)NotificationMessageType.ConnectionDisconnected).ToString();

            await Emulator.DeliverPush(response);

            await Phone.Until(() => Phone.Screen is PatientHomeView, "the appointments");
            // A disconnect pushed by the provider is recorded as Declined, not HangUp.
            Assert.Contains("disconnect Declined", Backend.Events(conversationId));
        }

        [Fact]
        public async Task TheParticipantLeavingEndsTheCall()
        {
            var conversationId = await Answer();

            // When a participant joins, the call status text shows the participant's name.
            Connector.Current.ParticipantJoins("Dr. Emily Carter");
            Assert.Equal("Connected to Dr. Emily Carter", CallScreen.CallStatus);
            // When the only joined participant leaves, the call ends, and this is recorded as a
            // HangUp disconnect.
            Connector.Current.ParticipantLeaves("Dr. Emily Carter");

            await Phone.Until(() => Phone.Screen is PatientHomeView, "the appointments");
            Assert.Contains("disconnect HangUp", Backend.Events(conversationId));
        }

        [Fact]
        public async Task HoldThenResumeRestoresCameraAndMicrophone()
        {
            var conversationId = await Answer();
            // The microphone is muted before hold so that resume can be shown to restore each
            // device's earlier state rather than turning everything on.
            Phone.Press(CallScreen.MicrophoneCommand);
            var call = Phone.CallManager.Calls[conversationId];

            Assert.True(Phone.CallManager.SetCallOnHold(conversationId));
            Assert.Equal(CallState.OnHold, call.CallState);
            // Hold mutes both the camera and the microphone.
            Assert.True(Connector.Current.CameraPrivacy && Connector.Current.MicrophonePrivacy);

            Assert.True(Phone.CallManager.RemoveCallFromHold(conversationId));
            Assert.Equal(CallState.Ongoing, call.CallState);
            Assert.False(Connector.Current.CameraPrivacy);
            // Resume turns the camera back on but leaves the microphone muted, as it was before
            // hold.
            Assert.True(Connector.Current.MicrophonePrivacy);
        }

        [Fact]
        public async Task UnknownCallIdsChangeNothing()
        {
            await Phone.OpenSignedIn("1001");
            var callManager = Phone.CallManager;

            // With no calls known, `DisconnectCall` still returns true, while the lookups below
            // return false.
            Assert.True(await callManager.DisconnectCall("unknown"));
            Assert.False(await callManager.IncomingCallAnswer("unknown", "", "", ""));
            Assert.False(await callManager.IncomingCallReject("unknown"));
            Assert.False(await callManager.IncomingCallRinging("unknown"));
            Assert.False(await callManager.IncomingCallNoAnswer("unknown"));
            Assert.False(await callManager.IncomingCallWaiting("unknown"));
            Assert.False(callManager.SetCallOnHold("unknown"));
            Assert.False(callManager.RemoveCallFromHold("unknown"));
            // `UpdateOutgoingCallStatus` returns nothing, so its lack of effect is checked through
            // the connector and the screen afterwards.
            await callManager.UpdateOutgoingCallStatus("unknown", CallResponseCode.Accepted);

            Assert.False(Connector.Current.IsConnected);
            Assert.IsType<PatientHomeView>(Phone.Screen);
        }

        /// <summary>
        /// The patient calls the clinic: telecom hands the call to the app's connection service
        /// and the request reaches the server.
        /// </summary>
        private static async Task<ICall> PlaceCall()
        {
            await Phone.OpenSignedIn("1001");
            // The named `userName` argument passes the patient id.
            var call = await Phone.CallManager.StartCall("provider", "Bluebird Clinic", "", "Dr. Emily Carter", userName: "1001");
            // When `StartCall` completes, the server holds exactly one event for the new call: the
            // request to the provider.
            Assert.Equal(new[] { "request provider" }, Backend.Events(call.Id));
            return call;
        }

        [Fact]
        public async Task AnOutgoingCallRingsThenConnectsWhenAnswered()
        {
            var call = await PlaceCall();
            // Before any response arrives, the outgoing call stays in the Requested state.
            Assert.Equal(CallState.Requested, call.CallState);

            await Phone.CallManager.UpdateOutgoingCallStatus(call.Id, CallResponseCode.RingingOnOtherEnd);
            // A ringing response sets the status text on the call view model, which is resolved
            // from the container.
            Assert.Equal("Bluebird Clinic's phone is ringing.", Phone.Resolve<InProgressCallViewModel>().CallStatus);
            // An Accepted response moves the call to Ongoing and connects the video to a resource
            // named after the call id.
            await Phone.CallManager.UpdateOutgoingCallStatus(call.Id, CallResponseCode.Accepted);

            Assert.Equal(CallState.Ongoing, call.CallState);
            Assert.Equal(call.Id, Connector.Current.ResourceId);
        }

        /// <summary>
        /// Each row gives a response code, the first state the call takes, and the disconnect code
        /// sent to the server. Busy, HangUp and Failed are all reported as HangUp; Declined and
        /// NoAnswer keep their own code.
        /// </summary>
        [Theory]
        [InlineData(CallResponseCode.Declined, CallState.Declined, "Declined")]
        [InlineData(CallResponseCode.Busy, CallState.Busy, "HangUp")]
        [InlineData(CallResponseCode.NoAnswer, CallState.NoAnswer, "NoAnswer")]
        [InlineData(CallResponseCode.HangUp, CallState.Disconnected, "HangUp")]
        [InlineData(CallResponseCode.Failed, CallState.Failed, "HangUp")]
        public async Task AnEndingResponseSetsItsStateAndEndsTheOutgoingCall(CallResponseCode response, CallState state, string reported)
        {
            var call = await PlaceCall();
            // The call state is recorded at each property change.
            var states = new System.Collections.Generic.List<CallState>();
            call.PropertyChanged += (sender, e) => states.Add(call.CallState);

            await Phone.CallManager.UpdateOutgoingCallStatus(call.Id, response);

            // `First` checks the state at the first change, so later changes cannot hide it. It
            // throws if no change was raised.
            Assert.Equal(state, states.First());
            Assert.Contains("disconnect " + reported, Backend.Events(call.Id));
            // Every ending response removes the call from the call manager.
            Assert.Empty(Phone.CallManager.Calls);
        }

        [Fact]
        public async Task AnIncomingConnectionOutlastsHoldAndTimesOutUnanswered()
        {
            await Phone.OpenSignedIn("1001");
            var push = await Backend.ProviderCall("1001");
            // This builds the message telecom would hand over. It is serialized as JSON under the
            // key "NotificationMessage" in the request extras.
            var message = new NotificationMessage { ConversationId = push["ConversationId"], SourceId = push["SourceId"], NotificationTargetId = "1001" };
            var extras = new Android.OS.Bundle();
            extras.PutString(nameof(NotificationMessage), JsonConvert.SerializeObject(message));
            var handle = Phone.Resolve<PhoneAccountHandle>();

            // The connection service is called directly with a bidirectional video request
            // carrying those extras.
            var connection = new TelecomConnectionService().OnCreateIncomingConnection(handle, new ConnectionRequest(handle, null, extras, VideoProfileState.Bidirectional));

            // The caller name shown by telecom comes from the backend's data for the source of the
            // call.
            Assert.Equal("Bluebird Clinic", connection.CallerDisplayName);
            Assert.Equal(CallState.RingingOnOtherEnd, Phone.CallManager.Calls[message.ConversationId].CallState);
            // Hold and unhold reach the connection itself, not the call manager.
            connection.OnHold();
            connection.OnUnhold();
            // An empty action is run on the main thread so that the next check comes after that
            // pass. The call is still ringing, so hold and unhold left its state unchanged.
            Emulator.RunOnMainThread(() => { });
            Assert.Equal(CallState.RingingOnOtherEnd, Phone.CallManager.Calls[message.ConversationId].CallState);
            // The test waits a real 61 seconds, and then `Until` polls up to 10 more seconds for
            // the server to record NoAnswer.
            await Task.Delay(61000);
            await Phone.Until(() => Backend.Events(message.ConversationId).Contains("response NoAnswer"), "no answer at the server");
            Assert.Empty(Phone.CallManager.Calls);
        }
    }
}
