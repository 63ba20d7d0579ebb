using System.Linq;
using System.Threading.Tasks;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.DataModel;
using Unity;
using Xamarin.Forms;

namespace DraneTro.Patient.MobileUI.Helpers
{
    /// <summary>
    /// Navigates between the views the container holds under their NavigationView name: pushes
    /// them on the app's navigation page, pops them, or makes one the root of a new navigation
    /// page, and tells the view's view model it was navigated to. A view that is not retained in
    /// the navigation stack leaves it once another view is pushed over it. All of it runs on the
    /// main thread.
    /// </summary>
    public class NavigationHelper : INavigationHelper
    {
        private readonly IUnityContainer _unityContainer;

        public NavigationHelper(IUnityContainer unityContainer)
        {
            _unityContainer = unityContainer;
        }

        /// <summary>
        /// The view on top of the app's navigation stack.
        /// </summary>
        public NavigationView Current => (CurrentPage as INavigable)?.NavigationView ?? NavigationView.None;

        private static Page CurrentPage => Application.Current?.MainPage?.Navigation.NavigationStack.LastOrDefault();

        private static INavigation Navigation => Application.Current.MainPage.Navigation;

        /// <summary>
        /// Previous goes back. Login, the screen the app starts from when logged out, begins a new
        /// navigation stack so nothing behind it can be gone back to.
        /// </summary>
        public Task<bool> NavigateTo(NavigationView navigationView)
        {
            return Device.InvokeOnMainThreadAsync(async () =>
            {
                if (navigationView == NavigationView.Previous)
                {
                    return await Navigation.PopAsync() != null;
                }

                var view = ResolveView(navigationView);
                if (navigationView == NavigationView.Login)
                {
                    SetMainPage(view);
                }
                else
                {
                    await Push(view);
                }
                return view is IView navigable ? await navigable.ViewModel.OnNavigatedTo() : true;
            });
        }

        public Task<bool> NavigateTo<TParameter>(NavigationView navigationView, TParameter navigationParameter)
        {
            return Device.InvokeOnMainThreadAsync(async () =>
            {
                var view = ResolveView(navigationView);
                await Push(view);
                return await ((IView<TParameter>)view).ViewModel.OnNavigatedTo(navigationParameter);
            });
        }

        public Task NavigateToView(Page view)
        {
            return Device.InvokeOnMainThreadAsync(() => Push(view));
        }

        /// <summary>
        /// Takes the views below the top one that are not kept in the navigation stack out of it.
        /// </summary>
        public Task RemoveTemporaryScreenFromStack()
        {
            return Device.InvokeOnMainThreadAsync(() => RemoveTemporaryScreens());
        }

        public void SetMainPage<TParameter>(NavigationView navigationView, TParameter navigationParameter)
        {
            Device.InvokeOnMainThreadAsync(() =>
            {
                var view = ResolveView(navigationView);
                SetMainPage(view);
                return ((IView<TParameter>)view).ViewModel.OnNavigatedTo(navigationParameter);
            });
        }

        /// <summary>
        /// Goes back from the top view, and tells the view below it was navigated to again.
        /// </summary>
        public Task PopPage<TParameter>(TParameter navigationParameter)
        {
            return Device.InvokeOnMainThreadAsync(async () =>
            {
                if (Navigation.NavigationStack.Count > 1)
                {
                    await Navigation.PopAsync();
                }
                if (CurrentPage is IView<TParameter> view)
                {
                    await view.ViewModel.OnNavigatedTo(navigationParameter);
                }
            });
        }

        /// <summary>
        /// The view registered under the NavigationView's name, whichever view interface it is
        /// registered as.
        /// </summary>
        private Page ResolveView(NavigationView navigationView)
        {
            var registration = _unityContainer.Registrations.First(r => r.Name == navigationView.ToString() && typeof(INavigable).IsAssignableFrom(r.RegisteredType));
            return (Page)_unityContainer.Resolve(registration.RegisteredType, registration.Name);
        }

        /// <summary>
        /// Pushes the view, or makes it the root when the app shows no page yet (a start straight
        /// into a call).
        /// </summary>
        private static async Task Push(Page view)
        {
            if (Application.Current.MainPage == null)
            {
                SetMainPage(view);
                return;
            }

            await Navigation.PushAsync(view);
            RemoveTemporaryScreens();
        }

        private static void RemoveTemporaryScreens()
        {
            var stack = Navigation.NavigationStack;
            foreach (var page in stack.Take(stack.Count - 1).Where(p => p is INavigable navigable && !navigable.RetainInNavigationStack).ToList())
            {
                Navigation.RemovePage(page);
            }
        }

        private static void SetMainPage(Page view)
        {
            Application.Current.MainPage = new NavigationPage(view)
            {
                BarBackgroundColor = (Color)Application.Current.Resources["AccentColor"],
                BarTextColor = (Color)Application.Current.Resources["WhiteTextColor"]
            };
        }
    }
}
