/*
 * Shows a one-button alert on the page at the top of the app's navigation stack, from the main
 * thread, and completes when the user dismisses it.
 */
using System.Linq;
using System.Threading.Tasks;
using DraneTro.Common.Business.Interfaces;
using Xamarin.Forms;

namespace DraneTro.Patient.MobileUI.InterfaceImplementation
{
    /// <summary>
    /// Shows dialogs as an alert on the page the user sees.
    /// </summary>
    public class DialogService : IDialogService
    {
        public Task ShowMessage(string title, string message, string buttonConfirmText)
        {
            return Device.InvokeOnMainThreadAsync(() =>
            {
                var mainPage = Application.Current.MainPage;
                // An empty stack falls back to the main page itself.
                var currentPage = mainPage.Navigation.NavigationStack.LastOrDefault() ?? mainPage;
                return currentPage.DisplayAlert(title, message, buttonConfirmText);
            });
        }
    }
}
