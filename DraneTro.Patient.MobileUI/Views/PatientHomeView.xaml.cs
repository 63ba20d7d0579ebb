/*
 * Shows a patient's appointments from an AppointmentsViewModel and opens the details view when a
 * row is tapped. The constructor sets that view model as the binding context. Each time the page
 * appears, it records itself as App.currentPage and has the platform helper clear its screen-state
 * flags.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DraneTro.Common.Business.ViewModels;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using Device = DraneTro.Common.DataModel.Models.Device;

namespace DraneTro.Patient.MobileUI.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PatientHomeView : BaseContentPage, IView<Device>, INavigable {
        #region "Device"

        /// <summary>
        /// Both flags are combined so one ClearScreenStateFlags call in OnAppearing covers them.
        /// </summary>
        private const Screenstate screenStateFlags = Screenstate.PatientHomePage | Screenstate.HideBackButton;
        private readonly IPlatformSpecificHelper _platformSpecificHelper;

        public IViewModel<Device> ViewModel { get; }
        public NavigationView NavigationView { get { return NavigationView.Appointments; } }
        public bool RetainInNavigationStack { get { return true; } }

        public PatientHomeView(AppointmentsViewModel appointmentsViewModel, IPlatformSpecificHelper platformSpecificHelper) {
            InitializeComponent();

            ViewModel = appointmentsViewModel;
            // ViewModel has only a getter, so it is set once here and then bound.
            BindingContext = ViewModel;

            _platformSpecificHelper = platformSpecificHelper;
        }

        protected override void OnAppearing() {
            base.OnAppearing();
            App.currentPage = this;
            _platformSpecificHelper.ClearScreenStateFlags(screenStateFlags);
        }

        #endregion

        #region Event Handlers

        private void AppointmentListView_ItemTapped(object sender, ItemTappedEventArgs e) {
            // A tap with no item returns early, without clearing the selection or navigating.
            if (e.Item == null) {
                return;
            }

            var listView = sender as ListView;
            if (listView != null) {
                // Resetting SelectedItem clears the row highlight; the cast is null-checked
                // because sender may not be a ListView.
                listView.SelectedItem = null;
            }
            // Navigation passes only the target view kind, not the tapped item.
            ViewModel.Navigation.NavigateTo(NavigationView.AppointmentDetails);
        }

        #endregion
     }
}
