using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.Business.ViewModels;
using DraneTro.Common.DataModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DraneTro.Patient.MobileUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PatientLoginView : ContentPage, IView, INavigable
    {
        public PatientLoginView(PatientLoginViewModel patientLoginViewModel)
        {
            InitializeComponent();
            BindingContext = ViewModel = patientLoginViewModel;
        }

        public IViewModel ViewModel { get; }

        public NavigationView NavigationView => NavigationView.Login;

        /// <summary>
        /// Kept below the OTP screen, so a mistyped id can be corrected by going back.
        /// </summary>
        public bool RetainInNavigationStack => true;
    }
}
