/*
 * Code-behind of the OTP page: builds the XAML, uses the injected view model as both ViewModel and
 * binding context, and names itself PatientOTP.
 */
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.Business.ViewModels;
using DraneTro.Common.DataModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DraneTro.Patient.MobileUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PatientOtpVerificationView : ContentPage, IView, INavigable
    {
        public PatientOtpVerificationView(PatientOTPVerificationViewModel patientOTPVerificationViewModel)
        {
            InitializeComponent();
            BindingContext = ViewModel = patientOTPVerificationViewModel;
        }

        public IViewModel ViewModel { get; }

        public NavigationView NavigationView => NavigationView.PatientOTP;

        /// <summary>
        /// False: once a page is pushed over it, navigation removes it, so going back skips it.
        /// </summary>
        public bool RetainInNavigationStack => false;
    }
}
