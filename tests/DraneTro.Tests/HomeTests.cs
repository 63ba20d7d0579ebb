/*
 * These tests check the patient home screen after sign-in. They cover appointment grouping, the
 * empty state, the offline refresh toast, dialing the clinic, logout, opening appointment details,
 * uploading logs when the server asks, and registering a new push token. Each test starts with
 * `Phone.OpenSignedIn`, which signs the patient in through the backend and waits until the
 * appointments view model is no longer busy. The tests then press bound commands and poll for the
 * resulting screen, alert, toast or backend record.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.Business.ViewModels;
using Device = DraneTro.Common.DataModel.Models.Device;
using DraneTro.Patient.MobileUI.Views;
using Xamarin.Forms;
using Xunit;

namespace DraneTro.Tests
{
    public class HomeTests
    {
        [Fact]
        public async Task AppointmentsAreGroupedByDay()
        {
            var home = await Phone.OpenSignedIn("1001");

            Assert.True(home.FoundAppointments);
            // Patient 1001's backend data gives two days, with two appointments and then one,
            // compared in order.
            Assert.Equal(new[] { 2, 1 }, home.GroupedAppointments.Select(day => day.Count));
            // The current device is a named registration in the container, and its name comes from
            // the patient's details.
            Assert.Equal("Jane Doe", Phone.Resolve<Device>("CurrentDevice").Name);
        }

        [Fact]
        public async Task APatientWithoutAppointmentsIsToldSo()
        {
            // Patient 1003 has no appointments in the backend data, so the home screen shows its
            // empty-state layout.
            var home = await Phone.OpenSignedIn("1003");

            Assert.False(home.FoundAppointments);
            Assert.True(((PatientHomeView)Phone.Screen).FindByName<StackLayout>("NoAppointmentLayout").IsVisible);
        }

        [Fact]
        public async Task RefreshingOfflineShowsAToast()
        {
            var home = await Phone.OpenSignedIn("1001");
            // The network is switched off only after the first load, so only the refresh meets it.
            Xamarin.Essentials.Network.IsConnected = false;

            Phone.Press(home.LoadPatientDetailsCommand);

            await Phone.Until(() => Android.Widget.Toast.LastShownText == "Network connection not available", "the offline toast");
        }

        [Fact]
        public async Task CallingTheClinicDialsItsNumberOrSaysThereIsNone()
        {
            var home = await Phone.OpenSignedIn("1001");

            // The first press dials the number stored for the clinic.
            Phone.Press(home.CallLandmarkCommand);
            Assert.Equal("+1 555 0100", Xamarin.Essentials.PhoneDialer.LastOpenedNumber);

            // A number of only whitespace is treated as missing, so an alert is shown instead of
            // the dialer.
            home.LandmarkContactNumber = " ";
            Phone.Press(home.CallLandmarkCommand);
            await Phone.UntilAlert("Phone number not found");
        }

        [Fact]
        public async Task LoggingOutUnregistersTheDeviceAndShowsLogin()
        {
            var home = await Phone.OpenSignedIn("1001");

            Phone.Press(home.LogoutCommand);

            await Phone.Until(() => Phone.Screen is PatientLoginView, "the login screen");
            // After logout the navigation stack holds just the login page.
            Assert.Single(Phone.Screen.Navigation.NavigationStack);
            // Logout removes the device's registration from the backend and empties the stored
            // login id.
            Assert.False(Backend.Store.Devices.ContainsKey("1001"));
            Assert.Equal("", Phone.Resolve<IPlatformSpecificHelper>().LoginId);
        }

        [Fact]
        public async Task AnAppointmentOpensItsDetailsAndGoesBack()
        {
            await Phone.OpenSignedIn("1001");
            var list = ((PatientHomeView)Phone.Screen).FindByName<ListView>("AppointmentListView");

            // The row tap is raised on the main thread, with 0, 0 selecting the first row of the
            // first group.
            Emulator.RunOnMainThread(() => list.NotifyRowTapped(0, 0));
            await Phone.Until(() => Phone.Screen is AppointmentDetailView, "the appointment details");
            Phone.Press(((AppointmentsViewModel)Phone.Screen.BindingContext).BackCommand);

            await Phone.Until(() => Phone.Screen is PatientHomeView, "the appointments again");
        }

        [Fact]
        public async Task ThePatientsLogsAreUploadedWhenTheServerAsksForThem()
        {
            // For patient 1002 the server asks for logs. The uploaded file name starts with the
            // patient id followed by an underscore.
            await Phone.OpenSignedIn("1002");

            await Phone.Until(() => Backend.Store.LogFiles.Any(file => file.StartsWith("1002_")), "the log upload");

            // Deleting a temporary file leaves the other files in the temporary folder.
            var deleted = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            // Both files get unique names in the temporary folder, so only the path passed to
            // `DeleteFile` should disappear.
            var kept = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            File.WriteAllText(deleted, "logs");
            File.WriteAllText(kept, "logs");
            Assert.True(((Logger)Phone.Resolve<ILogger>()).DeleteFile(deleted));
            Assert.False(File.Exists(deleted));
            Assert.True(File.Exists(kept));
            // The kept file is removed so the temporary folder is left as it was.
            File.Delete(kept);
        }

        [Fact]
        public async Task ANewPushTokenIsRegisteredWithTheServer()
        {
            await Phone.OpenSignedIn("1001");

            await Emulator.RefreshPushToken();

            // After the refresh, the backend's messaging id for the device must equal the current
            // instance token.
            await Phone.Until(() => Backend.Store.Devices["1001"].MessagingId == Firebase.Iid.FirebaseInstanceId.Instance.Token, "the new token at the server");
        }
    }
}
