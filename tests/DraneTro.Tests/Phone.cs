using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Android;
using DraneTro.Common.Business.Controllers;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.Business.ViewModels;
using DraneTro.Common.DataModel;
using DraneTro.Common.DataModel.Models;
using DraneTro.Patient.Droid;
using DraneTro.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Unity;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

// The app's container, the Forms state and the emulator are one per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DraneTro.Tests
{
    /// <summary>
    /// The replacement backend, started once on a free loopback port; the app finds it through
    /// DRANETRO_API_URL, as the README's start does.
    /// </summary>
    static class Backend
    {
        private static readonly Lazy<string> StartedUrl = new Lazy<string>(() =>
        {
            var url = BackendServer.Start("http://127.0.0.1:0").Urls.First() + "/";
            Environment.SetEnvironmentVariable("DRANETRO_API_URL", url);
            return url;
        });

        public static string Url => StartedUrl.Value;

        /// <summary>
        /// A ServiceCall of the app's own, going to this backend.
        /// </summary>
        public static ServiceCall NewServiceCall()
        {
            Environment.SetEnvironmentVariable("DRANETRO_API_URL", Url);
            return new ServiceCall(new Logger(new UnityContainer()));
        }

        public static Store Store => BackendServer.Store;

        /// <summary>
        /// What the server recorded of a conversation, as "kind code" lines.
        /// </summary>
        public static string[] Events(string conversationId)
        {
            var events = Store.Conversations[conversationId];
            lock (events)
            {
                return events.Select(e => $"{e.Kind} {e.Code}").ToArray();
            }
        }

        /// <summary>
        /// The provider calls the patient: the push message's data, as the app receives it.
        /// </summary>
        public static async Task<Dictionary<string, string>> ProviderCall(string patientId)
        {
            var http = new HttpClient();
            http.DefaultRequestHeaders.Add("X-Provider-Authorization", "DraneTro-Provider");
            var response = await http.PostAsync($"{Url}calls/provider?patientId={patientId}", null);
            var message = JsonConvert.DeserializeObject<NotificationMessage>(await response.Content.ReadAsStringAsync());
            var data = JObject.FromObject(message).Properties().Where(p => p.Value.Type != JTokenType.Null).ToDictionary(p => p.Name, p => p.Value.ToString());
            data[nameof(NotificationMessage.TimeStamp)] = message.TimeStamp.ToString("o");
            return data;
        }
    }

    /// <summary>
    /// The device with the app installed, used as its user would: open the app, read the screen,
    /// press what the screen binds, wait for it to change.
    /// </summary>
    static class Phone
    {
        public static readonly List<string> Alerts = new List<string>();

        static Phone()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(Alerts, Page.AlertSignalName, (page, alert) =>
            {
                lock (Alerts)
                {
                    Alerts.Add(alert.Message);
                }
            });
        }

        public static T Resolve<T>(string name = null) => MainActivity.UnityContainer.Resolve<T>(name);

        public static ICallManager CallManager => Resolve<ICallManager>();

        public static Android.App.Activity Activity { get; private set; }

        public static Android.App.NotificationManager Notifications => (Android.App.NotificationManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.NotificationService);

        /// <summary>
        /// The page on top of the app's navigation stack.
        /// </summary>
        public static Page Screen => Emulator.RunOnMainThread(() =>
        {
            var mainPage = Application.Current.MainPage;
            return mainPage.Navigation.NavigationStack.LastOrDefault() ?? mainPage;
        });

        /// <summary>
        /// Opens the app anew with the stored state given: no call going on, the network up.
        /// </summary>
        public static void Open(bool hasAgreedToTerms = true, string loginId = "", string authenticationId = "")
        {
            Environment.SetEnvironmentVariable("DRANETRO_API_URL", Backend.Url);
            var helper = Resolve<IPlatformSpecificHelper>();
            helper.HasAgreedToTerms = hasAgreedToTerms;
            helper.LoginId = loginId;
            helper.AuthenticationGuid = authenticationId;
            helper.IsOTPAuthenticated = authenticationId != "";
            helper.CallAction = CallAction.None;
            CallManager.Calls.Clear();
            CallManager.CurrentCall = null;
            InProgressCallViewModel.IsFirstNavigation = true;
            Constants.IS_CALL_ANSWERED = false;
            VidyoClient.Connector.Current?.Disconnect();
            Xamarin.Essentials.Network.IsConnected = true;
            lock (Alerts)
            {
                Alerts.Clear();
            }
            Activity = Emulator.Launch(typeof(MainActivity).Assembly);
        }

        /// <summary>
        /// Signs the patient in with the backend, then opens the app on their appointments.
        /// </summary>
        public static async Task<AppointmentsViewModel> OpenSignedIn(string patientId)
        {
            var serviceCall = Backend.NewServiceCall();
            await serviceCall.VerifyPatient(patientId);
            var response = await serviceCall.GetPatientOTPResponse(patientId, Backend.Store.Codes[patientId]);
            Open(loginId: patientId, authenticationId: response.AuthenticationId);
            await Until(() => Screen.BindingContext is AppointmentsViewModel home && !home.IsBusy, "appointments loaded");
            return (AppointmentsViewModel)Screen.BindingContext;
        }

        public static void Press(ICommand command, object parameter = null)
        {
            Emulator.RunOnMainThread(() => command.Execute(parameter));
        }

        public static async Task Until(Func<bool> condition, string what)
        {
            for (var waited = 0; !condition(); waited += 50)
            {
                if (waited > 10000)
                {
                    throw new TimeoutException($"Waited in vain for {what}.");
                }
                await Task.Delay(50);
            }
        }

        public static Task UntilAlert(string message) => Until(() =>
        {
            lock (Alerts)
            {
                return Alerts.Contains(message);
            }
        }, $"the alert \"{message}\"");
    }
}
