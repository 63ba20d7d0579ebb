/*
 * Each time this page appears, or the app resumes while it is showing, the page marks its bound
 * view model busy, waits for a connectivity check, then loads the view model's data. The resume
 * handler is attached in OnAppearing and detached in OnDisappearing, so resume reloads happen only
 * in between. When offline, the connectivity check shows a Retry/Exit dialog. Retry repeats the
 * check recursively and Exit kills the process. IsPopupPresent stops a second dialog from opening
 * while one is shown.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Acr.UserDialogs;
using DraneTro.Common.Business.ViewModels;
using DraneTro.Common.DataModel.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Device = DraneTro.Common.DataModel.Models.Device;

namespace DraneTro.Patient.MobileUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseContentPage : ContentPage
    {
        /// <summary>
        /// Guard flag shared by CheckInternetConnectivity and its recursive retries.
        /// </summary>
        public bool IsPopupPresent { get; set; }
        Device currentDevice;
        public Device CurrentDevice
        {
            get
            {
                return currentDevice;
            }
            set
            {
                currentDevice = value;
            }
        }

        #region Constructors

        public BaseContentPage()
        {
            InitializeComponent();
        }

        #endregion

        #region Overriding Methods


        //When page appears, subscribe to the resume event and load data
        protected override async void OnAppearing()
        {
            ((Application.Current as App)).OnResumeHandler += Handle_OnResumeHandler;
            base.OnAppearing();
            // The explicit cast throws if BindingContext is a non-null object not derived from
            // ViewModelBase, while a null context skips loading entirely.
            ViewModelBase viewModel = (ViewModelBase)BindingContext;

            if (viewModel != null)
            {
                viewModel.IsBusy = true;
                await CheckInternetConnectivity();
                // Reached once the check returns, which is right away if a dialog is already open,
                // so this caller does not wait for that dialog's outcome.
                await viewModel.LoadData();
                viewModel.IsBusy = false;
            }
        }

        //When page is left, clean up event handler
        protected override void OnDisappearing()
        {
            ((Application.Current as App)).OnResumeHandler -= Handle_OnResumeHandler;
            base.OnDisappearing();
        }

        #endregion

        #region public methods

        /// <summary>
        /// check for the type of network
        /// </summary>
        /// <returns><c>true</c>, if internet connected is online or <c>false</c> otherwise.</returns>


        public bool IsInternetConnected()
        {
            // Only full internet access counts as connected, so NetworkAccess values such as Local
            // or ConstrainedInternet are treated as offline.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public async Task CheckInternetConnectivity()
        {
            // A caller that finds a dialog already open skips the check and returns at once.
            if (!IsInternetConnected() && !IsPopupPresent)
            {
                IsPopupPresent = true;
                var alertResult = await UserDialogs.Instance.ConfirmAsync("Unable to Connect to Internet", "Brightcare", "Retry", "Exit");
                if (alertResult == true)
                {
                    // Cleared before recursing so the nested call can show a fresh dialog if still
                    // offline.
                    IsPopupPresent = false;
                    await CheckInternetConnectivity();
                }

                else
                {
                    var proc = Process.GetCurrentProcess();
                    // Choosing Exit ends the app by killing its own process.
                    proc.Kill();
                }
                IsPopupPresent = false;
            }
        }

        #endregion
        #region private methods
        /// <summary>
        /// Handles the OnResumeHandler event. Reloads the data of the current page.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private async void Handle_OnResumeHandler(object sender, EventArgs e)
        {
            ViewModelBase viewModel = (ViewModelBase)BindingContext;
            if (viewModel != null)
            {
                viewModel.IsBusy = true;
                // Unlike OnAppearing, the resume path pauses one second before the connectivity
                // check and reload.
                await Task.Delay(1000);
                await CheckInternetConnectivity();
                await viewModel.LoadData();
                viewModel.IsBusy = false;
            }
        }

        #endregion
    }
}
