/*
 * Handles a Firebase instance ID token refresh on Android. It reads the new token and stores it on
 * the Device resolved from MainActivity's Unity container under Keys.CurrentDevice. It then passes
 * that device and the token to ServiceCall.UpdateMessagingIdInServer, along with a helper and a
 * service call resolved from the same container. Any exception in these steps is logged as an
 * error and not rethrown.
 */
using System;
using Android.App;
using Firebase.Iid;
using DraneTro.Common.Business.Constants;
using DraneTro.Common.Business.Controllers;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.DataModel.Models;
using DraneTro.Patient.Droid.Helpers;
using Unity;

namespace DraneTro.Patient.Droid.FirebaseMessaging
{
    using Constants = DraneTro.Patient.Droid.Helpers.Constants;

    /// <inheritdoc />
    [IntentFilter(new[]
        {
            "com.google.firebase.INSTANCE_ID_EVENT"
        })]
    [Service]
    class FirebaseIIDService : FirebaseInstanceIdService
    {
        /// <inheritdoc />
        public override void OnTokenRefresh()
        {
            try
            {
                var refreshedToken = FirebaseInstanceId.Instance.Token;
                var device = MainActivity.UnityContainer.Resolve<Device>(Keys.CurrentDevice);
                // The device is updated first, so that object already holds the new token by the
                // time the server update receives it.
                device.MessagingId = refreshedToken;

                // Update the messaging token in the central store.
                ServiceCall.UpdateMessagingIdInServer(MainActivity.UnityContainer.Resolve<IPlatformSpecificHelper>(), MainActivity.UnityContainer.Resolve<IServiceCall>(), device, refreshedToken);

                MainActivity.UnityContainer.Resolve<ILogger>().LogMessage(LogLevel.Debug, Constants.MODULE_NAME, nameof(FirebaseIIDService), "Refreshed token.");
            }
            catch (Exception ex)
            {
                // The logger is resolved here again because the resolved instance from the try
                // block is not kept in a variable.
                MainActivity.UnityContainer.Resolve<ILogger>().LogException(LogLevel.Error, Constants.MODULE_NAME, nameof(FirebaseIIDService), ex);
            }
        }
    }
}
