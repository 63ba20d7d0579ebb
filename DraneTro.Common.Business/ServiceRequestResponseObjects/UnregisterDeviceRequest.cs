using DraneTro.Common.DataModel;

namespace DraneTro.Common.Business.ServiceRequestResponseObjects
{
    /// <summary>
    /// Body of the unregister-device request: the device to remove and the kind of user it
    /// belongs to.
    /// </summary>
    public class UnregisterDeviceRequest
    {
        #region Properties

        public string DeviceId { get; set; }

        public DeviceUserType UserType { get; set; }

        #endregion
    }
}
