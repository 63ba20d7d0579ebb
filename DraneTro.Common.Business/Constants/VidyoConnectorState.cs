/*
 * Values of IVidyoController.ConnectorState; Disconnecting is 0, so an unset value reads as
 * Disconnecting.
 */
namespace DraneTro.Common.Business.Constants
{
    public enum VidyoConnectorState
    {
        Disconnecting,
        Disconnected,
        Unexpected,
        Failure,
        Connected
    }
}
