/*
 * Drives the patient one-time-code screen. The command checks that all six code boxes are filled
 * and, if the host is reachable, joins them and sends a verification request built from the
 * injected current device. On success it sets patient authorization on the service call, marks the
 * device as an idle patient without video, saves the messaging ID, login ID, authenticated flag
 * and authentication GUID through the platform helper, and makes Appointments the main page. On
 * failure it shows the server's response text.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DraneTro.Common.DataModel;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.DataModel.Models;
using Unity;

namespace DraneTro.Common.Business.ViewModels
{
    public class PatientOTPVerificationViewModel : ViewModelBase, IViewModel, INavigationAware
    {
        #region Variables
        private readonly IPlatformSpecificHelper _platformSpecificController;
        private readonly INavigationHelper _navigationHelper;
        private readonly IServiceCall _serviceCall;
        private readonly ILogger _logger;
        private readonly IDialogService _dialogService;
        private readonly IToastService _toastService;
        private readonly IUnityContainer _unityContainer;
        private bool _isBusy;
        private PatientOtpValues _PatientOTPValues;
        private Device _currentDevice;
        #endregion

        #region Constructor
        public PatientOTPVerificationViewModel(IPlatformSpecificHelper platformSpecificController, INavigationHelper navigationHelper,
                               IServiceCall serviceCall, ILogger logger, IDialogService dialogService, IToastService toastService, IUnityContainer unityContainer)
        {
            _platformSpecificController = platformSpecificController;
            _navigationHelper = navigationHelper;
            _serviceCall = serviceCall;
            _logger = logger;
            _dialogService = dialogService;
            _toastService = toastService;
            _unityContainer = unityContainer;
            // Starts with an empty holder so the six bound boxes have a target before any input.
            PatientOTPValues = new PatientOtpValues();
            // The handler catches its own exceptions, so none escape through the command.
            OTPVerifyCommand = new DelegateCommand(async () => await OTPVerifyCommandExecute());
        }
        #endregion

        #region Properties
        public ICommand OTPVerifyCommand { get; set; }
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                // Notifies only on a real change, so setting false in finally after an early exit
                // raises nothing.
                if (value != _isBusy)
                {
                    _isBusy = value;
                    RaisePropertyChanged("IsBusy");
                }
            }
        }

        public PatientOtpValues PatientOTPValues
        {
            get { return _PatientOTPValues; }
            set
            {
                if (value != _PatientOTPValues)
                {
                    _PatientOTPValues = value;
                    RaisePropertyChanged("PatientOTPValues");
                }
            }
        }

        /// <summary>
        /// Filled by Unity property injection from the registration named Keys.CurrentDevice when
        /// the container builds this view model; it is null until then.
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
        /// Reads and writes the device's Id directly, so it throws a null reference if
        /// CurrentDevice was not injected, and setting it changes the device object itself.
        /// </summary>
        public string LoginId
        {
            get { return _currentDevice.Id; }
            set
            {
                if (value != _currentDevice.Id)
                {
                    _currentDevice.Id = value;
                    RaisePropertyChanged("LoginId");
                }
            }
        }
        #endregion

        #region Methods
        private async Task OTPVerifyCommandExecute()
        {
            try
            {
                // Each of the six boxes must hold text; this early return still passes through
                // finally, which leaves IsBusy false.
                if (string.IsNullOrEmpty(PatientOTPValues.FirstOTPValue) ||
                    string.IsNullOrEmpty(PatientOTPValues.SecondOTPValue) ||
                    string.IsNullOrEmpty(PatientOTPValues.ThirdOTPValue) ||
                    string.IsNullOrEmpty(PatientOTPValues.FourthOTPValue) ||
                    string.IsNullOrEmpty(PatientOTPValues.FifthOTPValue) ||
                    string.IsNullOrEmpty(PatientOTPValues.SixthOTPValue))
                {
			_logger.LogMessage(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(PatientOTPVerificationViewModel), "Incomplete OTP entered.");
                    await _dialogService.ShowMessage("Alert", Utility.StringResources.PatientOTPEmptyFieldError, "Ok");
                    return;
                }
                // Set only after the input check, so the busy state covers just the reachability
                // check and the request.
                IsBusy = true;
                if (_platformSpecificController.GetIsHostReachable())
                {
                    await OTPVerification();
                }
                else
                {
                    // Offline, no request is sent; only a short toast appears.
                    _toastService.ShortToast(Utility.StringResources.NoInternetConnectionError);
                }

            }
            catch (Exception ex)
            {
                // Failures from OTPVerification, such as a non-numeric device Id or a failed
                // request, end here: they are logged and no dialog is shown.
                _logger.LogException(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(PatientOTPVerificationViewModel), ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

	private async Task<PatientOTPResponse> OTPVerification()
        {
            // Joins the boxes in order, e.g. "4","0","7","1","9","2" gives "407192"; the boxes are
            // only checked for emptiness, not for being digits.
            string otpValue = PatientOTPValues.FirstOTPValue + PatientOTPValues.SecondOTPValue
                            + PatientOTPValues.ThirdOTPValue + PatientOTPValues.FourthOTPValue
                            + PatientOTPValues.FifthOTPValue + PatientOTPValues.SixthOTPValue;
            // PatientId comes from Int64.Parse of the device Id, which throws for text that is not
            // a number or out of range; the caller catches it.
            PatientOTPVerificationRequest verificationRequest = new PatientOTPVerificationRequest
            {
                VoipMessagingId = _currentDevice.MessagingId,
                RemoteNotificationId = Settings.RemoteNotificationID,
                OtpCode = otpValue,
                PatientId = Int64.Parse(_currentDevice.Id),
                Platform = _currentDevice.Platform.ToString(),
                IsDebugMode = _unityContainer.Resolve<bool>("IsDebugMode")
            };
            var otpResponse = await _serviceCall.GetPatientOTPResponseFromRequestObject(verificationRequest);
            if (otpResponse.IsAuthenticated)
            {
                // Authorization is set on the service call before anything else, so it is in place
                // when the Appointments page is shown.
                _serviceCall.SetPatientAuthorization(LoginId, otpResponse.AuthenticationId);
                CurrentDevice.AuthenticationId = otpResponse.AuthenticationId;
                CurrentDevice.UserType = DeviceUserType.Patient;
                CurrentDevice.IsVideoEnabled = false;
                CurrentDevice.State = DeviceState.Idle;
                // These values go through the platform helper; Logger.GetLogFileName later reads
                // its LoginId and AuthenticationGuid to name uploaded logs.
                _platformSpecificController.MessagingId = CurrentDevice.MessagingId;
                _logger.LogMessage(LogLevel.Information, Helpers.Constants.MODULE_NAME, nameof(PatientOTPVerificationViewModel), $"Messaging ID {CurrentDevice.MessagingId} saved.");
                _platformSpecificController.LoginId = LoginId;
                _logger.LogMessage(LogLevel.Information, Helpers.Constants.MODULE_NAME, nameof(PatientOTPVerificationViewModel), $"Login ID {CurrentDevice.Id} saved.");
                _platformSpecificController.IsOTPAuthenticated = otpResponse.IsAuthenticated;
                _logger.LogMessage(LogLevel.Information, Helpers.Constants.MODULE_NAME, nameof(PatientOTPVerificationViewModel), $"OTP validation saved as {otpResponse.IsAuthenticated}."); 
                _platformSpecificController.AuthenticationGuid = otpResponse.AuthenticationId;
                _logger.LogMessage(LogLevel.Information, Helpers.Constants.MODULE_NAME, nameof(PatientOTPVerificationViewModel), "Authentication ID saved.");

                //Launch Appointments
                _navigationHelper.SetMainPage<Device>(NavigationView.Appointments, CurrentDevice);
            }
            else
            {
                _logger.LogMessage(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(PatientOTPVerificationViewModel), "Invalid OTP entered.");
                // Shows the server's own text, so the wording depends on the response.
                await _dialogService.ShowMessage("Alert", otpResponse.AuthenticationResponseText, "Ok");
            }
            return otpResponse;
        }

        /// <summary>
        /// Nothing is loaded on arrival; the try cannot fail, so this always reports true.
        /// </summary>
        public Task<bool> OnNavigatedTo()
        {
            try
            {
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                _logger.LogException(LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(PatientOTPVerificationViewModel), ex);
                return Task.FromResult(false);
            }
        }
        #endregion
    }
}
