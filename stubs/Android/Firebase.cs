// Stand-in for Firebase Cloud Messaging on the device: the instance id with its push token, and
// the base classes of the app's messaging services, which Emulator delivers to.
using System;
using System.Collections.Generic;
using Android.App;

namespace Firebase.Iid
{
    public class FirebaseInstanceId
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>
        /// The device's push token; the push service gives a new one on refresh.
        /// </summary>
        public string Token { get; internal set; } = Guid.NewGuid().ToString("N");
    }

    public class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh()
        {
        }
    }
}

namespace Firebase.Messaging
{
    public class RemoteMessage
    {
        public RemoteMessage(IDictionary<string, string> data)
        {
            Data = data;
        }

        public IDictionary<string, string> Data { get; }
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }
}
