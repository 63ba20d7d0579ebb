// Stand-in for the Acr.UserDialogs package: a confirmation is printed and answered with its
// accept button, as a user pressing it would, after the caller has moved on.
using System;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new ConsoleDialogs();

        public static void Init(object activity)
        {
        }

        private class ConsoleDialogs : IUserDialogs
        {
            /// <summary>
            /// The pause stands for the time a person takes to read and press the button.
            /// </summary>
            public async Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
            {
                Console.WriteLine($"[dialog] {title}: {message} [{okText}] [{cancelText}] -> {okText}");
                await Task.Delay(500);
                return true;
            }
        }
    }
}
