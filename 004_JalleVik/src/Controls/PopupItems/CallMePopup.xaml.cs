using System;
using System.Collections.Generic;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace JalleVik.Controls.PopupItems
{
    /// <summary>
    /// Asks whether the PIN should come by a call to the given number. Call reports Selected with
    /// the keys "Call" and "Mobile"; Cancel and a tap on the backdrop report Cancel.
    /// </summary>
    public sealed partial class CallMePopup : UserControl
    {
        public event EventHandler<IPopupResult> Result;
        string mobileNumber;

        public CallMePopup(string Mobilenumber)
        {
            this.InitializeComponent();
            mobileNumber = Mobilenumber;
            this.txtMobileNumber.Text = Mobilenumber;
        }

        private void Grid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (Result != null)
            {
                Result(this, new IPopupResult(IPopupResultType.Cancel));
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            switch ((sender as Button).Tag.ToString())
            {
                case "Call":
                    var collection = new Dictionary<string, string>();
                    collection.Add("Call", "Call");
                    collection.Add("Mobile", mobileNumber);
                    this.Result(this, new IPopupResult(IPopupResultType.Selected, collection));
                    break;
                case "Cancel":
                    this.Result(this, new IPopupResult(IPopupResultType.Cancel, "Cancel"));
                    break;
            }
        }

        /// <summary>
        /// Keeps taps inside the panel from reaching the backdrop, which would cancel.
        /// </summary>
        private void StackPanel_Tapped(object sender, TappedRoutedEventArgs e)
        {
            e.Handled = true;
        }
    }
}
