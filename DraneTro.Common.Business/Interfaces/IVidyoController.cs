/*
 * Drives a Vidyo connector. It sets up and cleans up the connector, attaches a native view,
 * connects to and disconnects from the camera and host, toggles microphone, camera and speaker
 * privacy, cycles cameras, and reacts to sleep, resume and orientation changes. ConnectorState is
 * exposed with change notification. ParticipantJoined and ParticipantLeft pass a string per
 * participant. The two wait methods return whether readiness came before their timeout.
 */
using DraneTro.Common.Business.Constants;
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace DraneTro.Common.Business.Interfaces
{
    public interface IVidyoController : INotifyPropertyChanged
    {
        void SetupConnector();

        void CleanupConnector();

        void ConnectToCamera();

        void OnAppSleep();

        void OnAppResume();

        void SetNativeView(INativeView videoView);

        VidyoConnectorState ConnectorState { get; set; }

        /// <summary>
        /// With the defaults, the wait runs up to long.MaxValue milliseconds and cannot be
        /// cancelled.
        /// </summary>
        Task<bool> WaitTillReadyForConnection(long timeoutMilliseconds = long.MaxValue, CancellationToken cancellationToken = default(CancellationToken));

        bool ConnectToHost(string host, string token, string displayName, string resourceId);

        Task<bool> Disconnect();

        void SetMicrophonePrivacy(bool privacy);

        void SetCameraPrivacy(bool privacy);

        void SetSpeakerPrivacy(bool privacy);

        void CycleCamera();

        void OnOrientationChange();

        event Action<string> ParticipantJoined;

        event Action<string> ParticipantLeft;

        void SetGUID(string guid);

        /// <summary>
        /// Its timeout is an int, unlike the long used by WaitTillReadyForConnection.
        /// </summary>
        Task<bool> WaitForVidyoHandleToGetReady(int timeout);

        void DisconnectFromCamera();
    }
}
