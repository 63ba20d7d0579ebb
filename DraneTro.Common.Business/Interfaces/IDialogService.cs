using System.Threading.Tasks;

namespace DraneTro.Common.Business.Interfaces
{
    /// <summary>
    /// This interface is for displaying dialogs to users.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Displays an alert dialog to the user.
        /// </summary>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="message">The body of the dialog.</param>
        /// <param name="buttonConfirmText">The text of the confirmation button.</param>
        /// <returns></returns>
        Task ShowMessage(string title, string message, string buttonConfirmText);
    }
}
