// Stand-in for Mono.Android's Android.Telecom: phone accounts, and placing a call, which hands
// the request to the connection service that the placing account names.
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;

namespace Android.Telecom
{
    /// <summary>
    /// Registering keeps one handle per id, replacing any earlier one, so an account must be
    /// registered before a call through it; PlaceCall reads the handle from the extras, then on the
    /// main thread creates the service its component class names and asks it for an outgoing
    /// connection, reporting failure to that service when it returns null.
    /// </summary>
    [Flags]
    public enum PhoneAccountCapabilities
    {
        VideoCalling = 0x8,
        SupportsVideoCalling = 0x400,
        SelfManaged = 0x800
    }

    public enum VideoProfileState
    {
        AudioOnly = 0,
        Bidirectional = 3,
        Paused = 4
    }

    public enum ConnectionProperties
    {
        SelfManaged = 0x80
    }

    public enum Presentation
    {
        Allowed = 1
    }

    public enum Causes
    {
        Unknown = 0,
        Local = 2,
        Missed = 5,
        Rejected = 6,
        Busy = 7
    }

    public class PhoneAccountHandle : Java.Lang.Object
    {
        public PhoneAccountHandle(Content.ComponentName componentName, string id)
        {
            ComponentName = componentName;
            Id = id;
        }

        public Content.ComponentName ComponentName { get; }

        public string Id { get; }
    }

    public class PhoneAccount
    {
        private PhoneAccount(PhoneAccountHandle accountHandle)
        {
            AccountHandle = accountHandle;
        }

        public PhoneAccountHandle AccountHandle { get; }

        public class Builder
        {
            private readonly PhoneAccountHandle _accountHandle;

            public Builder(PhoneAccountHandle accountHandle, string label)
            {
                _accountHandle = accountHandle;
            }

            /// <summary>
            /// The builder ignores the capabilities, URI schemes, address and label, and the built
            /// account keeps only its handle, while Android's account keeps them all.
            /// </summary>
            public Builder SetCapabilities(PhoneAccountCapabilities capabilities) => this;

            public Builder AddSupportedUriScheme(string uriScheme) => this;

            public Builder SetAddress(Net.Uri value) => this;

            public PhoneAccount Build() => new PhoneAccount(_accountHandle);
        }
    }

    public class TelecomManager
    {
        public const string ExtraPhoneAccountHandle = "android.telecom.extra.PHONE_ACCOUNT_HANDLE";
        public const string ExtraStartCallWithSpeakerphone = "android.telecom.extra.START_CALL_WITH_SPEAKERPHONE";
        public const string ExtraStartCallWithVideoState = "android.telecom.extra.START_CALL_WITH_VIDEO_STATE";

        private readonly List<PhoneAccountHandle> _accounts = new List<PhoneAccountHandle>();

        public void RegisterPhoneAccount(PhoneAccount account)
        {
            lock (_accounts)
            {
                _accounts.RemoveAll(a => a.Id == account.AccountHandle.Id);
                _accounts.Add(account.AccountHandle);
            }
        }

        /// <summary>
        /// The connection service of the registered account named in the extras is asked for an
        /// outgoing connection, on the main thread; a call through an unregistered account fails.
        /// </summary>
        public void PlaceCall(Net.Uri address, Bundle extras)
        {
            var handle = (PhoneAccountHandle)extras.GetParcelable(ExtraPhoneAccountHandle);
            lock (_accounts)
            {
                if (handle == null || !_accounts.Exists(a => a.Id == handle.Id))
                {
                    Console.WriteLine($"[telecom] no registered phone account to call {address}");
                    return;
                }
            }

            Emulator.MainThread.Post(state =>
            {
                var service = (ConnectionService)Emulator.CreateService(handle.ComponentName.ClassName);
                var request = new ConnectionRequest(handle, address, extras, (VideoProfileState)extras.GetInt(ExtraStartCallWithVideoState));
                if (service.OnCreateOutgoingConnection(handle, request) == null)
                {
                    service.OnCreateOutgoingConnectionFailed(handle, request);
                }
            }, null);
        }
    }

    public class ConnectionRequest
    {
        public ConnectionRequest(PhoneAccountHandle accountHandle, Net.Uri address, Bundle extras, VideoProfileState videoState)
        {
            AccountHandle = accountHandle;
            Address = address;
            Extras = extras;
            VideoState = videoState;
        }

        public PhoneAccountHandle AccountHandle { get; }

        public Net.Uri Address { get; }

        public Bundle Extras { get; }

        public VideoProfileState VideoState { get; }
    }

    /// <summary>
    /// One call as the telecom system sees it; the app's subclass answers its callbacks.
    /// </summary>
    public class Connection
    {
        public ConnectionProperties ConnectionProperties { get; set; }

        public string CallerDisplayName { get; private set; }

        public VideoProfileState VideoState { get; private set; }

        public Net.Uri Address { get; private set; }

        /// <summary>
        /// The presentation is dropped here and in SetAddress, whereas Android keeps it with the
        /// name and the address.
        /// </summary>
        public void SetCallerDisplayName(string callerDisplayName, Presentation presentation)
        {
            CallerDisplayName = callerDisplayName;
        }

        public void SetVideoState(VideoProfileState videoState)
        {
            VideoState = videoState;
        }

        public void SetAddress(Net.Uri address, Presentation presentation)
        {
            Address = address;
        }

        /// <summary>
        /// Empty here, whereas Android's parameterless OnAnswer passes on to OnAnswer with the
        /// audio-only state.
        /// </summary>
        public virtual void OnAnswer()
        {
        }

        public virtual void OnAnswer(VideoProfileState videoState)
        {
        }

        public virtual void OnDisconnect()
        {
        }

        public virtual void OnHold()
        {
        }

        public virtual void OnUnhold()
        {
        }

        public virtual void OnReject()
        {
        }

        public virtual void OnReject(string replyMessage)
        {
        }

        public virtual void OnShowIncomingCallUi()
        {
        }
    }

    public class ConnectionService : App.Service
    {
        public virtual Connection OnCreateIncomingConnection(PhoneAccountHandle connectionManagerPhoneAccount, ConnectionRequest request)
        {
            return null;
        }

        public virtual void OnCreateIncomingConnectionFailed(PhoneAccountHandle connectionManagerPhoneAccount, ConnectionRequest request)
        {
        }

        public virtual Connection OnCreateOutgoingConnection(PhoneAccountHandle connectionManagerPhoneAccount, ConnectionRequest request)
        {
            return null;
        }

        public virtual void OnCreateOutgoingConnectionFailed(PhoneAccountHandle connectionManagerPhoneAccount, ConnectionRequest request)
        {
        }
    }
}
