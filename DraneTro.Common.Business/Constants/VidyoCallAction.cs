/*
 * Names the action wanted on a Vidyo connection: connect or disconnect.
 */
namespace DraneTro.Common.Business.Constants
{
    public enum VidyoCallAction
    {
        Connect,
        Disconnect
    }
}
