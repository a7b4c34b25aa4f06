/*
 * Lets the user check or edit a mobile number and send a request with it, reporting the outcome
 * through Result. Send raises a Selected result with a dictionary holding the keys "Send" and
 * "Mobile" when the box holds exactly ten characters. Otherwise it shows a localized error dialog,
 * then raises Cancel with the dialog's result as text. While loaded, the popup follows the
 * on-screen keyboard: the request panel moves to the top when the keyboard shows and returns to
 * the centre when it hides.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.System;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using JalleVik.Api.MethodClass;
using JalleVik.Utility;

namespace JalleVik.Controls.PopupItems
{
    public sealed partial class RequestPopup : UserControl
    {
        Dictionary<string, string> collection = new Dictionary<string, string>();
        public event EventHandler<IPopupResult> Result;
        /// <summary>
        /// Starts the box with the given number so the user can edit it. Handlers go on the shared
        /// InputPane, so they outlive the popup unless removed: they are added each time the popup
        /// loads and removed when it unloads.
        /// </summary>
        public RequestPopup(string Mobilenumber)
        {
            this.InitializeComponent();
            // Enter in the box is handled by txtMobileMumber_KeyUp, which only takes focus away
            // from the box.
            txtMobileMumber.KeyUp += txtMobileMumber_KeyUp;
            this.txtMobileMumber.Text = Mobilenumber;
            this.Loaded += (s, e) =>
            {
                InputPane.GetForCurrentView().Showing += RequestPopup_Showing;
                InputPane.GetForCurrentView().Hiding += RequestPopup_Hiding;
            };
            this.Unloaded += (s, e) =>
            {
                InputPane.GetForCurrentView().Showing -= RequestPopup_Showing;
                InputPane.GetForCurrentView().Hiding -= RequestPopup_Hiding;
            };
        }

        private void RequestPopup_Hiding(InputPane sender, InputPaneVisibilityEventArgs args)
        {
            var transform = this.gridpopuprequest.TransformToVisual(this.gridparent);
            Point containerPoint = transform.TransformPoint(new Point(0, 0));

            // Puts the panel back in the centre with no vertical margin; the side margins of 30
            // match the Showing handler, so only the vertical placement changes.
            this.gridpopuprequest.Margin = new Thickness(30, 0, 30, 0);
            this.gridpopuprequest.VerticalAlignment = VerticalAlignment.Center;
        }

        private void RequestPopup_Showing(InputPane sender, InputPaneVisibilityEventArgs args)
        {
            var transform = this.gridpopuprequest.TransformToVisual(this.gridparent);
            Point containerPoint = transform.TransformPoint(new Point(0, 0));

            // Top alignment with 50 above and below pins the panel near the top of the view while
            // the keyboard is up.
            this.gridpopuprequest.Margin = new Thickness(30, 50, 30, 50);
            this.gridpopuprequest.VerticalAlignment = VerticalAlignment.Top;

        }
        private void txtMobileMumber_KeyUp(object sender, KeyRoutedEventArgs e)
        {
            // Marked handled so the key press goes no further, then focus leaves the box, which
            // normally dismisses the keyboard and so leads to the Hiding handler.
            if (e.Key == VirtualKey.Enter)
            {
                e.Handled = true;
                ContentHelper.LoseFocus(sender);
            }
        }

        private void Grid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (Result != null)
            {
                Result(this, new IPopupResult(IPopupResultType.Cancel));
            }
        }

        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            switch ((sender as Button).Tag.ToString())
            {
                case "Send":
                    {
                        // Validity rests on length alone: any ten characters pass, e.g.
                        // "0123456789", while nine or eleven characters, or an empty box, take the
                        // error branch.
                        if (!string.IsNullOrEmpty(this.txtMobileMumber.Text) && this.txtMobileMumber.Text.Length == 10)
                        {
                            // A fresh dictionary for each send, so a second Send never meets the
                            // duplicate-key exception that Add throws.
                            collection = new Dictionary<string, string>();
                            collection.Add("Send", "Send");
                            collection.Add("Mobile", this.txtMobileMumber.Text);
                            this.Result(this, new IPopupResult(IPopupResultType.Selected, collection));
                        }
                        else
                        {
                            // The handler and sender are captured before awaiting the dialog, so
                            // the Cancel result goes to the handlers attached when Send was
                            // tapped, even if Result changes while the dialog is open.
                            EventHandler<IPopupResult> tmp = this.Result;
                            object tmpobj = this;
                            object popupResultobbj = await new CustomDialogs().InfoDialog(ResourceLoader.GetForCurrentView("Resources").GetString("MobileNoError"), ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"));
                            // The object returned by the dialog is turned into text and becomes
                            // the Cancel payload, so listeners see the dialog's outcome rather
                            // than the string "Cancel".
                            string result = popupResultobbj.ToString();

                            IPopupResult popupResult = new IPopupResult(IPopupResultType.Cancel,
                            result);
                            tmp(tmpobj, popupResult);
                        }
                    }
                    break;
                case "Cancel":
                    {
                        this.Result(this, new IPopupResult(IPopupResultType.Cancel, "Cancel"));
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Marks taps on the panel handled, so Tapped handlers on parent elements, such as one that
        /// cancels the popup, do not also run for them.
        /// </summary>
        private void gridpopuprequest_Tapped(object sender, TappedRoutedEventArgs e)
        {
            e.Handled = true;
        }
    }
}
