/*
 * Names a device's connection state; Connected, not Idle, is the zero default.
 */
namespace DraneTro.Common.DataModel
{
    public enum DeviceState
    {
        Connected,
        Idle,
        OnHold,
        AwaitingConnection
    }
}
