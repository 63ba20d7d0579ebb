// Stand-in for the Android launcher, the host's part only: it installs the app's package, opens
// the app as its icon would (the activity marked MainLauncher, through OnCreate, OnStart and
// OnResume) and prints the screen the app shows.
using System;
using System.Linq;
using System.Reflection;
using Android;
using Xamarin.Forms;

class Launcher
{
    static void Main()
    {
        Emulator.Launch(Assembly.Load("DraneTro.Patient.Droid"));
        var screen = Emulator.RunOnMainThread(() =>
        {
            var mainPage = Application.Current.MainPage;
            var page = mainPage.Navigation.NavigationStack.LastOrDefault() ?? mainPage;
            return $"{page.GetType().Name} \"{page.Title}\"";
        });
        Console.WriteLine($"Screen: {screen}");
    }
}
