/*
 * Navigation contract: go to a NavigationView, with or without a typed parameter, or to a Page
 * directly. It can also set the main page, pop a page with a parameter, and remove a temporary
 * screen from the stack. Current gives the active view. SetMainPage is the only synchronous
 * member.
 */
using DraneTro.Common.DataModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DraneTro.Common.Business.Interfaces
{
    public interface INavigationHelper
    {
        NavigationView Current { get; }
        Task<bool> NavigateTo(NavigationView navigationView);

        Task<bool> NavigateTo<TParameter>(NavigationView navigationView, TParameter navigationParameter);

        Task NavigateToView(Page view);

        Task RemoveTemporaryScreenFromStack();

        void SetMainPage<TParameter>(NavigationView navigationView, TParameter navigationParameter);

        Task PopPage<TParameter>(TParameter navigationParameter);
    }
}
