/*
 * Code-behind of the terms page: builds the XAML, binds it to the injected view model, and names
 * itself Terms for navigation.
 */
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.Business.ViewModels;
using DraneTro.Common.DataModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DraneTro.Patient.MobileUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsView : ContentPage, IView, INavigable
    {
        public TermsView(TermsViewModel termsViewModel)
        {
            InitializeComponent();
            BindingContext = ViewModel = termsViewModel;
        }

        public IViewModel ViewModel { get; }

        public NavigationView NavigationView => NavigationView.Terms;

        /// <summary>
        /// Removed from the stack once another page is pushed over it.
        /// </summary>
        public bool RetainInNavigationStack => false;
    }
}
