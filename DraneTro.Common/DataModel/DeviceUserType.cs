/*
 * Identifies the role of a device's user in a call; Patient is the default.
 */
namespace DraneTro.Common.DataModel
{
    public enum DeviceUserType
    {
        Patient,
        Provider,
        Translator
    }
}
