/*
 * Shows a short Android toast with the given message, using the application context for
 * IToastService callers.
 */
using Android.App;
using Android.Widget;
using DraneTro.Common.Business.Interfaces;

namespace DraneTro.Patient.Droid.Helpers
{
    public class ToastService : IToastService
    {
        public void ShortToast(string message)
        {
            Toast.MakeText(Application.Context, message, ToastLength.Short).Show();
        }
    }
}
