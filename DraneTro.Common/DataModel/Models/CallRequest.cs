using DraneTro.Common.Repository;

using System;

namespace DraneTro.Common.DataModel.Models
{
    /// <inheritdoc />
    /// <summary>
    /// The <c>CallRequest</c> class holds the data sent as a request from a device to another for connecting a call.
    /// See the constructor for generating an unique id for each call request sent to another device.
    /// Each call request will have a timestamp the request was made.
    /// The <c>CallRequest</c> will have a response in the form of <c>CallResponse</c>.
    /// </summary>
    public class CallRequest : IEntity<string>
    {
        /// <summary>
        /// The <c>Timestamp</c> field holds the time when this call request object was created.
        /// Default local time is used so that the device raising the call request can compare the time locally without time zone awareness
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.Now.ToLocalTime();

        #region Constructor

        /// <summary>
        /// Constructor for call request which will generate an unique guid.
        /// </summary>
        public CallRequest()
        {
            // A fresh Guid string for each request lets the other device and later responses tie
            // back to this exact request through ConversationId.
            Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Keeps a known id, for example when rebuilding a request that was already sent, instead
        /// of generating a new Guid.
        /// </summary>
        public CallRequest(String id)
        {
            // Taken as given: no null check or format check is made here.
            Id = id;
        }

        #endregion Constructor

        #region Properties

        /// <inheritdoc />
        /// <summary>
        /// The call request <c>Id</c> is a unique guid generated when the <c>CallRequest</c> object is created.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// <c>SourceId</c> is the Id the call was initiated. This would be the Id of the calling device.
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// Kept as a string rather than DeviceUserType, so any value, including unknown names,
        /// passes through unchanged.
        /// </summary>
        public string SourceDeviceUserType { get; set; }

        /// <summary>
        /// <c>TargetId</c> is the Id of the target device to which the call was initiated from the source device.
        /// </summary>
        public string TargetId { get; set; }

        public string TargetDeviceUserType { get; set; }

        /// <summary>
        /// Links this request to its NotificationMessage and CallResponse records, which carry the
        /// same ConversationId.
        /// </summary>
        public string ConversationId { get; set; }

        public bool IsVideoEnabled { get; set; }

        public string SourceMessageId { get; set; }

        public string TargetMessageId { get; set; }

        public string SourcePlatform { get; set; }

        public string TargetPlatform { get; set; }

        /// <summary>
        /// Carries the caller's time zone name alongside the local Timestamp, which itself holds no
        /// zone information.
        /// </summary>
        public string TimeZone { get; set; }

        /// <summary>
        /// Nullable so that "not sent" can be told apart from an explicit false.
        /// </summary>
        public bool? IsPatientDebugMode { get; set; }

        public bool? IsProviderDebugMode { get; set; }

        public string ProviderName { get; set; }

        #endregion Properties
    }
}
