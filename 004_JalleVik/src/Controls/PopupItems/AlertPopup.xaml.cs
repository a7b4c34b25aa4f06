/*
 * Shows a simple alert and reports closing through the Result event. A tap on the background grid
 * and the OK button both raise Cancel, and the button adds the "OK" payload.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using JalleVik.Utility;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;



namespace JalleVik.Controls.PopupItems
{
    public sealed partial class AlertPopup : UserControl
    {
        public event EventHandler<IPopupResult> Result;
        public AlertPopup()
        {
            this.InitializeComponent();
        }
		 /// <summary>
        /// Close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (Result != null)
            {
                Result(this, new IPopupResult(IPopupResultType.Cancel));
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

            // The button is identified by its displayed Content text, so only a button reading
            // exactly "OK" raises Result; any other label does nothing.
            string type = (sender as Button).Content.ToString();

            if (type=="OK")
            {
         Result(this, new IPopupResult(IPopupResultType.Cancel,"OK"));

            }
        
        }
    }
}
