/*
 * Shows appointment details as a compiled-XAML page bound to an AppointmentsViewModel, which is
 * also exposed through IView. Each time the page appears, it records itself as App.currentPage and
 * has the platform helper clear a fixed set of screen-state flags. It identifies itself to
 * navigation as AppointmentDetails and asks to stay in the navigation stack.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.Business.ViewModels;
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using DraneTro.Common.Business.Constants;
using Device = DraneTro.Common.DataModel.Models.Device;

namespace DraneTro.Patient.MobileUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppointmentDetailView : ContentPage, IView<Device>, INavigable
    {

        readonly IPlatformSpecificHelper _platformSpecificHelper;
        /// <summary>
        /// The three flags are OR-ed into one value, so a single ClearScreenStateFlags call covers
        /// all of them.
        /// </summary>
        private const Screenstate screenStateFlags = (Screenstate.Tabbed |
                    Screenstate.IsModal |
                    Screenstate.BackButtonVisible);


        #region Ctors and Destructors
        public AppointmentDetailView(AppointmentsViewModel appointmentsViewModel,IPlatformSpecificHelper platformSpecificHelper)
        {
            InitializeComponent();
            // ViewModel and BindingContext get the same instance, so the XAML bindings (IsBusy,
            // BackCommand) act on the object that callers reach through IView.
            ViewModel = appointmentsViewModel;
            BindingContext = appointmentsViewModel;
            _platformSpecificHelper = platformSpecificHelper;
        }
        #endregion

        /// <summary>
        /// Get-only, so the view model is fixed once the constructor assigns it.
        /// </summary>
        public IViewModel<Device> ViewModel { get; }
        public NavigationView NavigationView
        {
            get
            {
                return NavigationView.AppointmentDetails;
            }
        }

        public bool RetainInNavigationStack
        {
            get
            {
                // Constant, so navigation always keeps this page.
                return true;
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Set on every appearance, so App.currentPage follows whichever page appeared last.
            App.currentPage = this;
            // Runs on each appearance, not only the first, so returning to this page clears the
            // flags again.
            _platformSpecificHelper.ClearScreenStateFlags(screenStateFlags);
        }

    }


}
