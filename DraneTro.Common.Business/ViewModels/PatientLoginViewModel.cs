/*
 * Drives the patient login screen, where LoginId reads and writes the Id of the injected current
 * device rather than a field of its own. The login command checks the input in order: not empty,
 * then numeric, then host reachable. Only after these checks does it set IsBusy and ask the
 * backend to verify the id. A 200 response code moves on to the OTP screen. Any other answer shows
 * the server's message, or a generic error when no answer came.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using DraneTro.Common.DataModel;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.Business.Utility;
using DraneTro.Common.DataModel.Models;
using Unity;

namespace DraneTro.Common.Business.ViewModels
{
    /// <summary>
    /// View model of the login screen. A valid patient id is sent to the backend, which sends the
    /// patient a one-time code; the OTP screen follows.
    /// </summary>
    public class PatientLoginViewModel : ViewModelBase, IViewModel, INavigationAware
    {
        #region Variables
        private readonly IPlatformSpecificHelper _platformSpecificController;
        private readonly INavigationHelper _navigationHelper;
        private readonly IServiceCall _serviceCall;
        private readonly ILogger _logger;
        private readonly IDialogService _dialogService;
        private readonly IToastService _toastService;
        /// <summary>
        /// This backs CurrentDevice and is also where LoginId keeps its value.
        /// </summary>
        private Device _currentDevice;
        #endregion

        #region Constructor
        public PatientLoginViewModel(IPlatformSpecificHelper platformSpecificController, INavigationHelper navigationHelper,
                               IServiceCall serviceCall, ILogger logger, IDialogService dialogService, IToastService toastService)
        {
            _platformSpecificController = platformSpecificController;
            _navigationHelper = navigationHelper;
            _serviceCall = serviceCall;
            _logger = logger;
            _dialogService = dialogService;
            _toastService = toastService;
            LoginCommand = new DelegateCommand(async () => await LoginCommandExecute());
        }
        #endregion

        #region Properties
        public ICommand LoginCommand { get; }

        /// <summary>
        /// The container fills this with the device registered under Keys.CurrentDevice. LoginId
        /// reads through it, so it must be set before the view binds LoginId.
        /// </summary>
        [Dependency(Keys.CurrentDevice)]
        public Device CurrentDevice
        {
            get { return _currentDevice; }
            set
            {
                if (value != _currentDevice)
                {
                    _currentDevice = value;
                    RaisePropertyChanged("CurrentDevice");
                }
            }
        }

        /// <summary>
        /// The patient id typed in, kept as the current device's Id for the OTP screen.
        /// </summary>
        public string LoginId
        {
            get { return _currentDevice.Id; }
            set
            {
                // The device's Id is changed in place, so any other holder of the same Device
                // object sees the new id.
                if (value != _currentDevice.Id)
                {
                    _currentDevice.Id = value;
                    RaisePropertyChanged("LoginId");
                }
            }
        }
        #endregion

        #region Methods
        private async Task LoginCommandExecute()
        {
            try
            {
                // Each check returns before IsBusy is set. The finally block still runs and leaves
                // IsBusy false.
                if (string.IsNullOrWhiteSpace(LoginId))
                {
                    await _dialogService.ShowMessage("Alert", StringResources.LoginEmpty, StringResources.Ok);
                    return;
                }
                if (!Helpers.Constants.NumericValidationCheck(LoginId))
                {
                    await _dialogService.ShowMessage("Alert", StringResources.InvalidPatientId, StringResources.Ok);
                    return;
                }
                // The reachability check comes after the input checks, so a bad id is reported
                // even when the device is offline.
                if (!_platformSpecificController.GetIsHostReachable())
                {
                    _toastService.ShortToast(StringResources.NoInternetConnectionError);
                    return;
                }

                IsBusy = true;
                // This gives null when the request failed or the server answered with a non-2xx
                // status.
                var response = await _serviceCall.VerifyPatient(LoginId);
                // Only a ResponseCode of 200 inside the body counts as verified, not just a
                // successful HTTP answer.
                if (response != null && response.ResponseCode == (int)HttpStatusCode.OK)
                {
                    _logger.LogMessage(LogLevel.Information, Helpers.Constants.MODULE_NAME, nameof(PatientLoginViewModel), $"Patient ID {LoginId} verified.");
                    await _navigationHelper.NavigateTo(NavigationView.PatientOTP);
                }
                else
                {
                    _logger.LogMessage(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(PatientLoginViewModel), $"Patient ID {LoginId} not verified.");
                    // A null response has no message of its own, so the configured server error
                    // text is shown.
                    await _dialogService.ShowMessage("Alert", response?.ResponseMessage ?? ApplicationConfig.ERROR_SERVER_MESSAGE, StringResources.Ok);
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(PatientLoginViewModel), ex);
            }
            finally
            {
                // This runs after every path, including an exception, so the busy indicator is
                // always cleared.
                IsBusy = false;
            }
        }
        #endregion
    }
}
