/*
 * Loads the current device's patient details and appointments, groups the appointments by calendar
 * date for display, and offers commands to log out, dial a contact number and reload. LoadData
 * resolves the device from the Unity container under Keys.CurrentDevice, then runs
 * LoadPatientDetails on a background task. LoadPatientDetailsCommand calls the same method
 * directly. The reload command and logout both read CurrentDevice.Id, so they depend on LoadData
 * having set CurrentDevice first. Each command catches and logs its exceptions instead of
 * rethrowing, and the two load paths also clear IsBusy when they fail.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Unity;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using DraneTro.Common.Business.Utility;
using DraneTro.Common.Business.Helpers;
using Device = DraneTro.Common.DataModel.Models.Device;
using DraneTro.Common.Business.Constants;

namespace DraneTro.Common.Business.ViewModels
{
    /// <summary>
    /// Binds one patient's appointment list and contact details for a page, taking its device from
    /// the container rather than from the navigation parameter.
    /// </summary>
    public class AppointmentsViewModel : ViewModelBase, IViewModel<Device>, INavigationAware<Device>
    {
        private readonly IPlatformSpecificHelper _platformSpecificController;
        private readonly INavigationHelper _navigationHelper;
        private readonly IServiceCall _serviceCall;
        private readonly ILogger _logger;
        private readonly IDialogService _dialogService;
        private readonly IToastService _toastService;
        /// <summary>
        /// Used only in LoadData, to resolve the named Device instance for the current session.
        /// </summary>
        private readonly Unity.IUnityContainer _unityContainer;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AppointmentsViewModel"/> class.
        /// </summary>
        /// <param name="platformSpecificController">Platform specific controller.</param>
        /// <param name="navigationHelper">Navigation helper.</param>
        /// <param name="serviceCall">Service call.</param>
        /// <param name="logger">Logger.</param>
        /// <param name="dialogService">Dialog service</param>
        /// <param name="toastService">Toast service</param>
        /// <param name="unityContainer">Unity container</param>
        public AppointmentsViewModel(IPlatformSpecificHelper platformSpecificController, INavigationHelper navigationHelper, IServiceCall serviceCall, ILogger logger, IDialogService dialogService, IToastService toastService, Unity.IUnityContainer unityContainer)
        {
            // The commands are created before the dependency fields are assigned, which is
            // harmless because their bodies run only when a command is invoked.
            LogoutCommand = new DelegateCommand(async () => { await LogoutCommandExecute(); });
            CallLandmarkCommand = new DelegateCommand(async () => { await CallLandmarkCommandExecute(); });
            LoadPatientDetailsCommand = new DelegateCommand(async () => { await LoadPatientDetailsCommandExecute(); });

            _platformSpecificController = platformSpecificController;
            _navigationHelper = navigationHelper;
            _serviceCall = serviceCall;
            _logger = logger;
            _dialogService = dialogService;
            _toastService = toastService;
            _unityContainer = unityContainer;
            var versionArray = _platformSpecificController.ApplicationVersion.ToString().Split('.');
            Version = versionArray[0] + "." + versionArray[1] + "." + versionArray[2];
        }
        #endregion Constructor

        #region Bindable Properties

        /// <summary>
        /// Gets or sets the patient appointments
        /// </summary>
        public ObservableCollection<GroupedObservableCollection<DateTime, Appointment>> GroupedAppointments
        {
            get { return _groupedAppointments; }
            set
            {
                // The property is raised only when the value changes under the type's != operator,
                // so assigning the same collection instance again does not notify the view.
                if (value != _groupedAppointments)
                {
                    _groupedAppointments = value;
                    RaisePropertyChanged(nameof(GroupedAppointments));
                }
            }
        }

        private ObservableCollection<GroupedObservableCollection<DateTime, Appointment>> _groupedAppointments;

        /// <summary>
        /// Gets or sets a value indicating whether any appointments were found.
        /// </summary>
        public bool FoundAppointments
        {
            get { return _foundAppointments; }
            set
            {
                if (value != _foundAppointments)
                {
                    _foundAppointments = value;
                    RaisePropertyChanged(nameof(FoundAppointments));
                }
            }
        }

        /// <summary>
        /// LoadData sets this true before loading. It becomes false only when a successful load
        /// returns null or empty appointments.
        /// </summary>
        private bool _foundAppointments;

        /// <summary>
        /// Gets or sets the current device
        /// </summary>
        public Device CurrentDevice
        {
            get { return _currentDevice; }
            set
            {
                if (value != _currentDevice)
                {
                    _currentDevice = value;
                    RaisePropertyChanged(nameof(CurrentDevice));
                }
            }
        }

        private Device _currentDevice;

        /// <summary>
        /// Gets or sets the Landmark contact number
        /// </summary>
        public string LandmarkContactNumber
        {
            get { return _landmarkContactNumber; }
            set
            {
                if (value != _landmarkContactNumber)
                {
                    _landmarkContactNumber = value;
                    RaisePropertyChanged(nameof(LandmarkContactNumber));
                }
            }
        }

        private string _landmarkContactNumber;

        /// <summary>
        /// Gets or sets the Version
        /// </summary>
        public string Version
        {
            get { return _version; }
            set
            {
                if (value != _version)
                {
                    _version = value;
                    RaisePropertyChanged(nameof(Version));
                }
            }
        }

        private string _version;

        #endregion Bindable Properties

        #region Commands

        /// <summary>
        /// Gets or sets the logout command
        /// </summary>
        public DelegateCommand LogoutCommand { get; set; }

        /// <summary>
        /// Gets or sets the call Landmark command
        /// </summary>
        public DelegateCommand CallLandmarkCommand { get; set; }

        /// <summary>
        /// Gets the load patient details command.
        /// </summary>
        public DelegateCommand LoadPatientDetailsCommand { get; }

        #endregion Commands

        #region Action Methods

        /// <summary>
        /// Logout Command Method
        /// </summary>
        private async Task LogoutCommandExecute()
        {
            try
            {
                // When the host is unreachable, only a toast is shown; the stored login details
                // are kept and no service call is made.
                if (_platformSpecificController.GetIsHostReachable())
                {
                    _logger.LogMessage(Constants.LogLevel.Warning, Helpers.Constants.MODULE_NAME, nameof(AppointmentsViewModel), "Logging out for patient ID " + CurrentDevice.Id);
                    // The patient is unregistered by device ID. Local login details are deleted
                    // and the view returns to Login only when the response has a success status,
                    // so on any other status the user stays on this page.
                    var unregisterResult = await _serviceCall.UnregisterDevice(CurrentDevice.Id, DeviceUserType.Patient);
                    if (unregisterResult.IsSuccessStatusCode())
                    {
                        _platformSpecificController.DeleteLoginDetails();
                        await _navigationHelper.NavigateTo(NavigationView.Login);
                    }
                }
                else
                {
                    _toastService.ShortToast(StringResources.NoInternetConnectionError);
                }
            }
            catch (Exception ex)
            {
                // Any failure here is logged only, including a null CurrentDevice when LoadData
                // has not run.
                _logger.LogException(Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(AppointmentsViewModel), ex);
            }
        }

        /// <summary>
        /// Call Landmark command method.
        /// </summary>
        private async Task CallLandmarkCommandExecute()
        {
            try
            {
                // A null, empty or whitespace-only number shows the not-found dialog instead of
                // opening the dialer.
                if (!string.IsNullOrEmpty(LandmarkContactNumber) && !string.IsNullOrWhiteSpace(LandmarkContactNumber))
                {
                    Xamarin.Essentials.PhoneDialer.Open(LandmarkContactNumber);
                }
                else
                {
                    await _dialogService.ShowMessage(StringResources.NotFound, StringResources.PhoneNumberNotFoundError, StringResources.Ok);
                }
            }
            catch (ArgumentNullException ae)
            {
                _logger.LogException(Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(AppointmentsViewModel), ae);
            }
            catch (Xamarin.Essentials.FeatureNotSupportedException fnse)
            {
                await _dialogService.ShowMessage(StringResources.FeatureNotSupported, StringResources.FeatureNotSupportedDetail, StringResources.Ok);
                _logger.LogException(Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(AppointmentsViewModel), fnse);
            }
            catch (Exception ex)
            {
                await _dialogService.ShowMessage(StringResources.FeatureNotSupported, ex.Message, StringResources.Ok);
                _logger.LogException(Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(AppointmentsViewModel), ex);
            }
        }

        /// <summary>
        /// Load patient details.
        /// </summary>
        private async Task LoadPatientDetailsCommandExecute()
        {
            try
            {
                // The bool result is discarded, so a null response from the service is
                // indistinguishable from success here.
                await LoadPatientDetails();
            }
            catch (Exception ex)
            {
                _logger.LogException(Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(AppointmentsViewModel), ex);
                // IsBusy is reset only on failure; this method never sets it true itself.
                IsBusy = false;
            }
        }

        #endregion Action Methods

        #region Navigation

        public Device NavigationParameter { get; set; }

        public Device LastNavigationParameter { get; }

        /// <summary>
        /// Completes at once with false and does not read the parameter.
        /// </summary>
        public Task<bool> OnNavigatedTo(Device parameter)
        {
            return Task.FromResult(false);
        }
        #endregion Navigation

        #region Service Calls

        /// <summary>
        /// Load patient details.
        /// </summary>
        /// <returns>A bool of task.</returns>
        private async Task<bool> LoadPatientDetails()
        {
            // Returns false only when the service gives back null details. The offline branch
            // shows a toast and still returns true.
            if (_platformSpecificController.GetIsHostReachable())
            {
                // Requests details for CurrentDevice.Id, so CurrentDevice must already be resolved
                // or this line throws a NullReferenceException.
                var patientDetails = await _serviceCall.GetPatientDetails(CurrentDevice.Id, 1, 30);
                if (patientDetails == null)
                {
                    return false;
                }

                // The display name is written both to the bound device and to Settings, so it is
                // available outside this view model.
                CurrentDevice.Name = patientDetails.DisplayName;
                Settings.Name = patientDetails.DisplayName;
                // The server decides the global logging flag. When it is on, pending logs are
                // uploaded and awaited before the contact number is assigned.
                Constants.Keys.IsLogEnabled = patientDetails.IsLogEnabled;
                if(Constants.Keys.IsLogEnabled)
                {
                    await _logger.UploadLogsToServer();
                }
                _logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(AppointmentsViewModel), "Patient Name retrieved is " + patientDetails.DisplayName);
                LandmarkContactNumber = patientDetails.LandmarkContactNumber;
                _logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(AppointmentsViewModel), "Landmark contact number retrieved is " + patientDetails.LandmarkContactNumber);
                // Null appointments clear the grouped collection entirely, leaving the view with
                // nothing bound.
                if (patientDetails.Appointments == null)
                {
                    _logger.LogMessage(Constants.LogLevel.Warning, Helpers.Constants.MODULE_NAME, nameof(AppointmentsViewModel), "No appointments retrieved for patient ID " + CurrentDevice.Id);
                    GroupedAppointments = null;
                    FoundAppointments = false;
                }
                else
                {
                    _logger.LogMessage(Constants.LogLevel.Debug, Helpers.Constants.MODULE_NAME, nameof(AppointmentsViewModel), string.Format("Number of appointments retrieved: {0}", patientDetails.Appointments.Count()));
                    // Groups by the date part of AppointmentTime, in order of first appearance.
                    // For example, appointments at 09:00 and 14:00 on one day plus 10:00 the next
                    // day give two groups, holding two and one items.
                    GroupedAppointments = new ObservableCollection<GroupedObservableCollection<DateTime, Appointment>>(patientDetails.Appointments.GroupBy(gb => gb.AppointmentTime.Date).Select(s => new GroupedObservableCollection<DateTime, Appointment>(s)));
                    // An empty but non-null list ends with an empty grouped collection rather than
                    // null, and FoundAppointments set to false.
                    FoundAppointments = patientDetails.Appointments.Any();
                }
                // For a non-null list this repeats the false result that Any() already produced
                // when it was empty.
                if (patientDetails.Appointments != null && patientDetails.Appointments.Count() == 0)
                {
                    FoundAppointments = false;
                }
            }
            else
            {
                _toastService.ShortToast(StringResources.NoInternetConnectionError);
            }
            return true;
        }

        #endregion Service Calls

        #region Abstract Members Implementation

        public override async Task LoadData()
        {
            try
            {
                // Set before loading so the view starts in the found state until the load decides
                // otherwise.
                FoundAppointments = true;
                // Looks up the Device registered under the Keys.CurrentDevice name. If resolution
                // fails, the exception is caught and logged below and no load happens.
                CurrentDevice = _unityContainer.Resolve<Device>(Keys.CurrentDevice);
                // Task.Run moves the load onto a thread-pool thread, so the property setters
                // inside it may raise change notifications off the caller's thread.
                await Task.Run(async () => await LoadPatientDetails());
            }
            catch (Exception ex)
            {
                _logger.LogException(Constants.LogLevel.Error, Helpers.Constants.MODULE_NAME, nameof(AppointmentsViewModel), ex);
                // Clears the busy flag on failure, matching the reload command's error handling.
                IsBusy = false;
            }
        }
        #endregion Abstract Members Implementation
    }
}
