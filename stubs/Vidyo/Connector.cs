// Stand-in for the video SDK's connector, which the app's VidyoController drives: it joins a
// room on a host with a token and a display name, and keeps the local camera, microphone and
// speaker state. There is no video and no video server: it keeps state and reports to its
// listener. The far end's participants join and leave through ParticipantJoins and
// ParticipantLeaves, as the other side of a call would make them.
using System;

namespace VidyoClient
{
    public class Connector
    {
        private readonly IListener _listener;

        public Connector(IntPtr viewHandle, IListener listener)
        {
            _listener = listener;
            Current = this;
        }

        public interface IListener
        {
            void OnConnected();

            void OnDisconnected();

            void OnParticipantJoined(string participantName);

            void OnParticipantLeft(string participantName);
        }

        /// <summary>
        /// The connector made last, as the far end sees it.
        /// </summary>
        public static Connector Current { get; private set; }

        public bool IsConnected { get; private set; }

        public string Host { get; private set; }

        public string Token { get; private set; }

        public string DisplayName { get; private set; }

        public string ResourceId { get; private set; }

        public bool CameraPrivacy { get; private set; }

        public bool MicrophonePrivacy { get; private set; }

        public bool SpeakerPrivacy { get; private set; }

        /// <summary>
        /// Which of the device's two cameras is used: 0 the front one, 1 the back one.
        /// </summary>
        public int CameraIndex { get; private set; }

        public uint ViewWidth { get; private set; }

        public uint ViewHeight { get; private set; }

        /// <summary>
        /// Joins the room; it fails while connected or without a host, token or room.
        /// </summary>
        public bool Connect(string host, string token, string displayName, string resourceId)
        {
            if (IsConnected || string.IsNullOrEmpty(host) || string.IsNullOrEmpty(token) || string.IsNullOrEmpty(resourceId))
            {
                return false;
            }

            Host = host;
            Token = token;
            DisplayName = displayName;
            ResourceId = resourceId;
            IsConnected = true;
            Console.WriteLine($"[video] {displayName} joined room {resourceId} on {host}");
            _listener.OnConnected();
            return true;
        }

        public bool Disconnect()
        {
            if (!IsConnected)
            {
                return false;
            }

            IsConnected = false;
            Console.WriteLine($"[video] left room {ResourceId}");
            _listener.OnDisconnected();
            return true;
        }

        public bool SetCameraPrivacy(bool privacy)
        {
            CameraPrivacy = privacy;
            return true;
        }

        public bool SetMicrophonePrivacy(bool privacy)
        {
            MicrophonePrivacy = privacy;
            return true;
        }

        public bool SetSpeakerPrivacy(bool privacy)
        {
            SpeakerPrivacy = privacy;
            return true;
        }

        public bool CycleCamera()
        {
            CameraIndex = (CameraIndex + 1) % 2;
            return true;
        }

        public bool ShowViewAt(IntPtr viewHandle, int x, int y, uint width, uint height)
        {
            ViewWidth = width;
            ViewHeight = height;
            return true;
        }

        /// <summary>
        /// Leaves any room; the connector is not used again.
        /// </summary>
        public void Disable()
        {
            Disconnect();
        }

        public void ParticipantJoins(string participantName)
        {
            if (IsConnected)
            {
                _listener.OnParticipantJoined(participantName);
            }
        }

        public void ParticipantLeaves(string participantName)
        {
            if (IsConnected)
            {
                _listener.OnParticipantLeft(participantName);
            }
        }
    }
}
