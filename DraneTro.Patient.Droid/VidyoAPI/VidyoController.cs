using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Interfaces;
using VidyoClient;

namespace VidyoAPI
{
    /// <summary>
    /// Drives the video SDK's connector for the app: set up once the activity is known, it shows
    /// the call page's video view, joins and leaves the call's room, keeps the local devices'
    /// privacy and reports the participants of the far end.
    /// </summary>
    public class VidyoController : IVidyoController, Connector.IListener
    {
        private readonly ILogger _logger;
        private Connector _connector;
        private INativeView _nativeView;
        private VidyoConnectorState _connectorState = VidyoConnectorState.Disconnected;
        private bool _cameraPrivacy;
        private string _guid;

        public VidyoController(ILogger logger)
        {
            _logger = logger;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event Action<string> ParticipantJoined;

        public event Action<string> ParticipantLeft;

        /// <summary>
        /// The activity the connector is set up for; MainActivity sets it when it is created.
        /// </summary>
        public Activity CurrentActivity { get; set; }

        public VidyoConnectorState ConnectorState
        {
            get { return _connectorState; }
            set
            {
                if (value != _connectorState)
                {
                    _connectorState = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ConnectorState)));
                }
            }
        }

        /// <summary>
        /// Makes the connector, once, when the activity is known.
        /// </summary>
        public void SetupConnector()
        {
            if (_connector != null)
            {
                return;
            }

            if (CurrentActivity == null)
            {
                _logger.LogMessage(LogLevel.Error, DraneTro.Patient.Droid.Helpers.Constants.MODULE_NAME, nameof(VidyoController), "No activity to set the video connector up for.");
                return;
            }

            _connector = new Connector(_nativeView?.Handle ?? IntPtr.Zero, this);
            ShowView();
            _logger.LogMessage(LogLevel.Debug, DraneTro.Patient.Droid.Helpers.Constants.MODULE_NAME, nameof(VidyoController), "Video connector set up.");
        }

        public void CleanupConnector()
        {
            _connector?.Disable();
            _connector = null;
            ConnectorState = VidyoConnectorState.Disconnected;
        }

        public void SetNativeView(INativeView videoView)
        {
            _nativeView = videoView;
            ShowView();
        }

        public void OnOrientationChange()
        {
            ShowView();
        }

        /// <summary>
        /// True once the connector is set up and not in a room, false when the timeout runs out
        /// or the wait is cancelled first.
        /// </summary>
        public Task<bool> WaitTillReadyForConnection(long timeoutMilliseconds = long.MaxValue, CancellationToken cancellationToken = default(CancellationToken))
        {
            return WaitUntil(() => _connector != null && ConnectorState != VidyoConnectorState.Connected && ConnectorState != VidyoConnectorState.Disconnecting, timeoutMilliseconds, cancellationToken);
        }

        /// <summary>
        /// True once the connector is set up, false when the timeout runs out first.
        /// </summary>
        public Task<bool> WaitForVidyoHandleToGetReady(int timeout)
        {
            return WaitUntil(() => _connector != null, timeout, CancellationToken.None);
        }

        public bool ConnectToHost(string host, string token, string displayName, string resourceId)
        {
            _logger.LogMessage(LogLevel.Debug, DraneTro.Patient.Droid.Helpers.Constants.MODULE_NAME, nameof(VidyoController), $"Connecting to room {resourceId} on {host} (session {_guid}).");
            return _connector != null && _connector.Connect(host, token, displayName, resourceId);
        }

        public Task<bool> Disconnect()
        {
            if (_connector == null || !_connector.IsConnected)
            {
                return Task.FromResult(false);
            }

            ConnectorState = VidyoConnectorState.Disconnecting;
            return Task.FromResult(_connector.Disconnect());
        }

        public void SetMicrophonePrivacy(bool privacy)
        {
            _connector?.SetMicrophonePrivacy(privacy);
        }

        public void SetCameraPrivacy(bool privacy)
        {
            _cameraPrivacy = privacy;
            _connector?.SetCameraPrivacy(privacy);
        }

        public void SetSpeakerPrivacy(bool privacy)
        {
            _connector?.SetSpeakerPrivacy(privacy);
        }

        public void CycleCamera()
        {
            _connector?.CycleCamera();
        }

        public void ConnectToCamera()
        {
            SetCameraPrivacy(false);
        }

        public void DisconnectFromCamera()
        {
            SetCameraPrivacy(true);
        }

        /// <summary>
        /// The camera stops while the app is in the background and comes back as it was.
        /// </summary>
        public void OnAppSleep()
        {
            _connector?.SetCameraPrivacy(true);
        }

        public void OnAppResume()
        {
            _connector?.SetCameraPrivacy(_cameraPrivacy);
        }

        public void SetGUID(string guid)
        {
            _guid = guid;
        }

        void Connector.IListener.OnConnected()
        {
            ConnectorState = VidyoConnectorState.Connected;
        }

        void Connector.IListener.OnDisconnected()
        {
            ConnectorState = VidyoConnectorState.Disconnected;
        }

        void Connector.IListener.OnParticipantJoined(string participantName)
        {
            ParticipantJoined?.Invoke(participantName);
        }

        void Connector.IListener.OnParticipantLeft(string participantName)
        {
            ParticipantLeft?.Invoke(participantName);
        }

        private void ShowView()
        {
            if (_nativeView != null)
            {
                _connector?.ShowViewAt(_nativeView.Handle, 0, 0, _nativeView.NativeWidth, _nativeView.NativeHeight);
            }
        }

        private static async Task<bool> WaitUntil(Func<bool> isReady, long timeoutMilliseconds, CancellationToken cancellationToken)
        {
            var waited = Stopwatch.StartNew();
            while (!isReady())
            {
                if (waited.ElapsedMilliseconds >= timeoutMilliseconds || cancellationToken.IsCancellationRequested)
                {
                    return false;
                }
                await Task.Delay(20);
            }
            return true;
        }
    }
}
