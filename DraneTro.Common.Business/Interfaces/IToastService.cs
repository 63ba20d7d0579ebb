/*
 * Shows a short toast message on the platform.
 */
namespace DraneTro.Common.Business.Interfaces
{
    public interface IToastService
    {
        void ShortToast(string message);
    }
}
