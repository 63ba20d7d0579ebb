// Stand-in for the Rg.Plugins.Popup package: popup pages kept on a stack above the app's
// pages, with the same appearing and disappearing a renderer would send.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static void Init(object context, object bundle)
        {
        }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        private readonly List<PopupPage> _popupStack = new List<PopupPage>();

        public static PopupNavigation Instance { get; } = new PopupNavigation();

        public IReadOnlyList<PopupPage> PopupStack => _popupStack;

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            _popupStack.Add(page);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            var page = _popupStack[_popupStack.Count - 1];
            _popupStack.Remove(page);
            page.SendDisappearing();
            return Task.CompletedTask;
        }
    }
}
