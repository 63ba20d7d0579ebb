using DraneTro.Common.DataModel.Helpers;
using DraneTro.Common.Repository;

using System;

namespace DraneTro.Common.DataModel.Models
{
    /// <summary>
    /// Reply to a CallRequest. Its Id is fixed when the object is created and has no setter, so it
    /// cannot be reassigned afterwards.
    /// </summary>
    public class CallResponse : IEntity<string>
    {
        #region Properties

        /// <inheritdoc />
        /// <summary>
        /// The <c>Id</c> field will be initialized with an unique string identifier of 24 chars for the call response object.
        /// </summary>
        public string Id { get; } = Utilities.GetMongoObjectId();

        /// <summary>
        /// The <c>ConversationId</c> field defines the unique id of the call request for which this call response is being created.
        /// <c>ConversationId</c> is same as the <c>CallRequest.Id</c>
        /// </summary>
        public string ConversationId { get; set; }

        /// <summary>
        /// The <c>SourceId</c> field defines the id of the device which is sending reponse to the call request.
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// The <c>CallResponseCode</c> is the result of the call request.
        /// The <c>CallRequest</c> can either be accepted or declined in the form of <c>CallResponseCode</c>
        /// </summary>
        public CallResponseCode CallResponseCode { get; set; }

        /// <summary>
        /// The <c>ResponseTime</c> field holds the time when this call response object was created.
        /// Default local time is used so that the device raising the call request can compare the time locally without time zone awareness
        /// </summary>
        public DateTime ResponseTime { get; set; } = DateTime.Now.ToLocalTime();

        /// <summary>
        /// Message ids are carried over from the request, so each side can match the notification
        /// it sent.
        /// </summary>
        public string SourceMessageId { get; set; }

        public string TargetMessageId { get; set; }

        public string SourcePlatform { get; set; }

        public string TargetPlatform { get; set; }

        /// <summary>
        /// Spelled Timezone here but TimeZone on CallRequest. Serializers that match names exactly
        /// treat these as different fields.
        /// </summary>
        public string Timezone { get; set; }

        public string PatientId { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// Tells which side answered. It works together with SourceUserType and TargetUserType.
        /// </summary>
        public bool IsFromPatient { get; set; }

        public string SourceUserType { get; set; }

        public string TargetUserType { get; set; }

        public bool? IsPatientDebugMode { get; set; }

        public bool? IsProviderDebugMode { get; set; }

        /// <summary>
        /// Null means the state was not reported. It is different from false.
        /// </summary>
        public bool? IsPatientAlreadyDisconnected { get; set; }

        #endregion Properties
    }
}
