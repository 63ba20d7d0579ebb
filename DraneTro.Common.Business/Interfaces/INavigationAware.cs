/*
 * Navigation callbacks, with and without a typed parameter, each returning a success flag
 * asynchronously.
 */
using System.Threading.Tasks;

namespace DraneTro.Common.Business.Interfaces
{
    public interface INavigationAware
    {
        Task<bool> OnNavigatedTo();
    }

    public interface INavigationAware<TParameter>
    {
        Task<bool> OnNavigatedTo(TParameter parameter);
    }
}
