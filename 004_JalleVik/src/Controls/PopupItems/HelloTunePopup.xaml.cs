/*
 * A popup that shows a tune's title and price, lets the user preview its audio from a stored
 * address, and reports a purchase or a dismissal to its listener through the Result event. Tapping
 * the play image sets the player's source and shows the progress bar. The player's opened event
 * then swaps play for pause and starts playback, and the ended event restores the idle state.
 * Tapping the pause image stops playback straight away. One grid tap handler reports a cancel,
 * while the other marks its taps handled so they stop routing to ordinary handlers on parent
 * elements.
 */
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

// The User Control item template is documented at http://go.microsoft.com/fwlink/?LinkId=234236

namespace JalleVik.Controls.PopupItems
{
    public sealed partial class HelloTunePopup : UserControl
    {
        /// <summary>
        /// Raised with Selected and "Purchase" when the purchase text is tapped, or with Cancel and
        /// null data from the dismissing grid tap.
        /// </summary>
        public event EventHandler<IPopupResult> Result;

        /// <summary>
        /// Taken from the constructor's data argument and parsed as a Uri only when play is tapped,
        /// so a malformed value throws at that point, not at construction.
        /// </summary>
        public string url { get; set; }


        public HelloTunePopup(string title, string price, string data)
        {
            this.InitializeComponent();
            priceRate.Text = price;
            Title.Text = title;
            url = data;
        }

        private void execute(IPopupResult result)
        {
            // The delegate is copied before the null check, so a listener removed between the
            // check and the call cannot cause a null invocation.
            EventHandler<IPopupResult> handler = Result;
            if (handler != null)
            {
                handler(this, result);
            }
        }

        private void TextBlock_Tapped(object sender, TappedRoutedEventArgs e)
        {
            Result(this, new IPopupResult(IPopupResultType.Selected, "Purchase"));
        }

        private void Image_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // Marked handled so this tap does not bubble on to tap handlers on parent elements.
            e.Handled = true;
            var image = sender as Windows.UI.Xaml.Controls.Image;
            // The Tag tells the two images apart: "pause" stops at once, and any other tag starts
            // loading the preview.
            if (image.Tag.ToString() == "pause")
            {
                helloTunePlayer.Stop();
                play.Visibility = Windows.UI.Xaml.Visibility.Visible;
                pause.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
            }
            else
            {
                // Setting Source only begins opening the media; playback starts in the opened
                // handler, and the progress bar stays visible until that handler hides it.
                helloTunePlayer.Source = new Uri(url);
                progressbar.Visibility = Windows.UI.Xaml.Visibility.Visible;
            }
        }

        private void Grid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (Result != null)
            {
                Result(this, new IPopupResult(IPopupResultType.Cancel, null));
            }
        }

        private void mediaplayer_BufferingProgressChanged(object sender, RoutedEventArgs e)
        {
            // Copies the player's buffering fraction onto the seekbar each time it changes.
            seekbar.Value = helloTunePlayer.BufferingProgress;
        }

        private void mediaplayer_MediaFailed(object sender, Windows.UI.Xaml.ExceptionRoutedEventArgs e)
        {
            progressbar.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
            AlertPop p = new AlertPop("Some error occured", AlertType.Info);
        }

        private async void mediaplayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            // The visibility changes and the call to Play are queued on this control's dispatcher
            // so they run on the UI thread.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            { 
                play.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                pause.Visibility = Windows.UI.Xaml.Visibility.Visible;
                progressbar.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                helloTunePlayer.Play();
            });
        }

        private void Grid_Tapped_1(object sender, TappedRoutedEventArgs e)
        {
            e.Handled = true;
        }

        private async void mediaplayer_MediaEnded(object sender, RoutedEventArgs e)
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                helloTunePlayer.Stop();
                play.Visibility = Windows.UI.Xaml.Visibility.Visible;
                pause.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
                progressbar.Visibility = Windows.UI.Xaml.Visibility.Collapsed;
            });
        }
    }
}
