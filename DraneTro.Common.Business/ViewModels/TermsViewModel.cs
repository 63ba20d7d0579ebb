/*
 * Backs the terms screen: agreeing records acceptance through the platform helper and swaps the
 * app's main page for the login view inside a navigation page with a green bar and white text.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using DraneTro.Common.DataModel;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.Business.Interfaces;
using Unity;
using Xamarin.Forms;

namespace DraneTro.Common.Business.ViewModels
{
    public class TermsViewModel : ViewModelBase, IViewModel, INavigationAware
    {
        #region Variables
        private readonly INavigationHelper _navigationHelper;
        private readonly IPlatformSpecificHelper _platformSpecificHelper;
        private readonly IUnityContainer _unityContainer;
        #endregion

        #region Constructor
        public TermsViewModel(INavigationHelper navigationHelper, IPlatformSpecificHelper platformSpecificHelper, IUnityContainer unityContainer)
        {
            _navigationHelper = navigationHelper;
            _platformSpecificHelper = platformSpecificHelper;
            _unityContainer = unityContainer;
            AgreeCommand = new DelegateCommand(async () => await AgreeCommandExecute());
        }
        #endregion

        #region Properties
        public ICommand AgreeCommand { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Saves the agreement flag first, then resolves the login view from the container under
        /// the name NavigationView.Login.ToString() and casts it to Page.
        /// </summary>
        private async Task AgreeCommandExecute()
        {
            _platformSpecificHelper.HasAgreedToTerms = true;
            NavigationPage navigationPage = new NavigationPage(_unityContainer.Resolve<IView>(NavigationView.Login.ToString()) as Page);
            navigationPage.BarBackgroundColor = Color.FromHex("#3BAF4A");
            navigationPage.BarTextColor = Color.White;
            // Replacing MainPage rather than pushing a page removes the terms screen, so back
            // navigation cannot return to it.
            Application.Current.MainPage = navigationPage;
        }

        /// <summary>
        /// Nothing is loaded on arrival; this always reports true.
        /// </summary>
        public Task<bool> OnNavigatedTo()
        {
            return Task.FromResult(true);
        }

        #endregion
    }
}
