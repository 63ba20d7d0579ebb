using System;

using DraneTro.Common.Repository;

namespace DraneTro.Common.DataModel.Models
{
    /// <inheritdoc />
    /// <summary>
    /// The <c>Device</c> Model will hold all the information of a registered device in the notification service provider.
    /// </summary>
    public class Device : IEntity<string>
    {
        #region Constructor

        /// <summary>
        /// Sets nothing. Every property, including Id, must be filled in by the caller or by
        /// deserialization.
        /// </summary>
        public Device()
        {
        }

        #endregion Constructor

        #region Properties

        /// <inheritdoc />
        /// <summary>
        /// Unique Id associated with the device.
        /// The same unique id will be used to notify each device through RESTful service API layer.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Links the device to a sign-in, matching the AuthenticationId returned in
        /// PatientOTPResponse.
        /// </summary>
        public string AuthenticationId { get; set; }

        /// <summary>
        /// Usertype will be used to indentify caller and target devices for a call.
        /// </summary>
        public DeviceUserType UserType { get; set; }

        /// <summary>
        /// Friendly name of the device to recognize the device among many.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Indicator for the device whether video is enabled.
        /// If true, the call will have video, otherwise the call will be silent
        /// </summary>
        public bool IsVideoEnabled { get; set; }

        /// <summary>
        /// MessagingId for the device. This will be assigned by the notification service provider.
        /// Same MessagingId will be used to send notifications to device through notification service provider.
        /// </summary>
        public string MessagingId { get; set; }

        /// <summary>
        /// The device registered platform from which the device has been registered for notification service.
        /// </summary>
        public NotificationPlatform Platform { get; set; }

        /// <summary>
        /// The state of the device.
        /// </summary>
        public DeviceState State { get; set; }

        /// <summary>
        /// Marks a release build, so it can be handled apart from debug builds.
        /// </summary>
        public bool IsProductionBuild { get; set; }

        /// <summary>
        /// Time of the last change to this record. Whether it is local or UTC is not fixed here.
        /// </summary>
        public DateTime LastUpdatedOn { get; set; }

        /// <summary>
        /// System.Version of the app on the device. It may be null if the app never reported one.
        /// </summary>
        public Version ApplicationVersion { get; set; }

        #endregion Properties
    }
}
