/*
 * A popup page from the Rg.Plugins.Popup library whose content comes entirely from its compiled
 * XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace DraneTro.Patient.MobileUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OverlayView : PopupPage
    {
        public OverlayView()
        {
            InitializeComponent();
        }
    }
}
