/*
 * A popup that asks for a line of text, with a title, optional prefilled text and two buttons
 * whose captions are passed in, and reports the outcome through Result. The constructor subscribes
 * to the current view's on-screen keyboard events: while the keyboard shows, the box moves to the
 * top with extra margin, and when it hides, the box goes back to the center. Pressing Enter in the
 * text box gives up focus instead of submitting. A button tagged "add" reports the trimmed text as
 * Selected, ignoring empty input. A button tagged "close" reports Cancel, and a grid tap also
 * reports Cancel with null data.
 */
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using JalleVik.Utility;

// The User Control item template is documented at http://go.microsoft.com/fwlink/?LinkId=234236

namespace JalleVik.Controls.PopupItems
{
    public sealed partial class InputPopup : UserControl
    {
        public event EventHandler<IPopupResult> Result;

        public InputPopup(string title, string message, string leftCommand, string rightCommand)
        {
            this.InitializeComponent();
            txtMessage.KeyUp += txtMessage_KeyUp;
            txtTitle.Text = title;
            // A null message leaves whatever text the markup gives the box.
            if (message != null)
            {
                txtMessage.Text = message;
            }
            cmdCancel.Content = leftCommand;
            cmdContinue.Content = rightCommand;
            // These handlers are attached to the view-wide input pane, not to this control.
            InputPane.GetForCurrentView().Showing += RequestPopup_Showing;
            InputPane.GetForCurrentView().Hiding += RequestPopup_Hiding;
        }

        private void RequestPopup_Hiding(InputPane sender, InputPaneVisibilityEventArgs args)
        {
            GeneralTransform g =   gridpopuprequest.TransformToVisual(gridparent);
            Point offset = g.TransformPoint(new Point(0,0));
            // Restores the centered layout, with only 30-unit side margins.
            gridpopuprequest.Margin = new Thickness(30, 0, 30, 0);
            gridpopuprequest.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Center;
        }

        private void RequestPopup_Showing(InputPane sender, InputPaneVisibilityEventArgs args)
        {
            GeneralTransform g = gridpopuprequest.TransformToVisual(gridparent);
            Point offset = g.TransformPoint(new Point(0, 0));
            // With top alignment, the 50-unit top margin holds the box just below the upper edge
            // while the keyboard takes the lower part of the screen.
            gridpopuprequest.Margin = new Thickness(30, 50, 30, 50);
            gridpopuprequest.VerticalAlignment = Windows.UI.Xaml.VerticalAlignment.Top;
        }

        private void txtMessage_KeyUp(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                e.Handled = true;
                ContentHelper.LoseFocus(sender);
            }
        }

        private void cmdContinue_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // The button's Tag picks the action; a tag other than "add" or "close" does nothing.
            switch((sender as Button).Tag.ToString())
            {
                case "add":
                    // The trimmed text is written back into the box; for example, "  Bob " becomes
                    // "Bob", while "   " becomes empty, so no result is raised and the popup stays
                    // open.
                    txtMessage.Text = txtMessage.Text.Trim();
                    if (!string.IsNullOrEmpty(txtMessage.Text))
                    {
                        Result(this, new IPopupResult(IPopupResultType.Selected, txtMessage.Text));
                    }
                    break;
                case "close":
                    Result(this, new IPopupResult(IPopupResultType.Cancel, "Cancel"));
                    break;
            }
        }

        private void execute(IPopupResult result)
        {
            EventHandler<IPopupResult> handler = Result;
            if (handler != null)
            {
                handler(this, result);
            }
        }

        private void Grid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (Result != null)
            {
                Result(this, new IPopupResult(IPopupResultType.Cancel, null));
            }
        }
    }
}
