using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Popups;

namespace JalleVik.Controls
{
    /// <summary>
    /// The app's question and message dialogs. Each answers "1" for the accepting button (the
    /// right one) and "0" for the other, so callers switch on the string.
    /// </summary>
    public class CustomDialogs
    {
        /// <summary>
        /// Offers registration to a user who has not registered: "1" register, "0" not now.
        /// </summary>
        public async Task<string> RegistrationRequest()
        {
            IPopupResult result = await new PopupHelper(PopUpTypes.Register, null).ShowAsync();
            return result.Type == IPopupResultType.Selected ? "1" : "0";
        }

        /// <summary>
        /// Two buttons, leftText ("0") and rightText ("1"); leaving with Back answers
        /// backResult.
        /// </summary>
        public async Task<string> GenericDialog(string title, string message, string leftText, string rightText, int backResult = 0)
        {
            var dialog = new MessageDialog(message, title);
            dialog.Commands.Add(new UICommand(leftText, null, 0));
            dialog.Commands.Add(new UICommand(rightText, null, 1));
            IUICommand command = await dialog.ShowAsync();
            return command == null ? backResult.ToString() : command.Id.ToString();
        }

        public Task<string> ConfirmDialog(string message)
        {
            var resources = ResourceLoader.GetForCurrentView("Resources");
            return GenericDialog(resources.GetString("AppNameTitle"), message, resources.GetString("CancelTitle"), resources.GetString("OkTilte"));
        }

        /// <summary>
        /// A message with a close button: "1" when closed with it, "0" with Back.
        /// </summary>
        public async Task<string> InfoDialog(string message, string title)
        {
            IUICommand command = await new MessageDialog(message, title).ShowAsync();
            return command == null ? "0" : "1";
        }
    }
}
