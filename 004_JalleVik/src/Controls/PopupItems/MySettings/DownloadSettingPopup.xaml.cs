/*
 * Shows a titled list of DropdownData items in a popup and reports the user's choice to whoever
 * subscribes to Result. Tapping the surrounding grid, or a button tagged "Cancel", raises a Cancel
 * result. Any other button carries its DropdownData item in Tag; that item is toggled and sent
 * back as a Selected result. The last toggled item is also kept in selecteddata.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using JalleVik.Api.MethodClass;

namespace JalleVik.Controls.PopupItems.MySettings
{
    public sealed partial class DownloadSettingPopup : UserControl
    {

        Dictionary<string, string> collection = new Dictionary<string, string>();
        public event EventHandler<IPopupResult> Result;
        public DropdownData selecteddata { get; set; }
        /// <summary>
        /// The data argument is cast with as, so anything other than a List&lt;DropdownData&gt;
        /// leaves the list with no items source.
        /// </summary>
        public DownloadSettingPopup(Object data, string title)
        {

            this.InitializeComponent();
            this.txtTitle.Text = title;
            this.Contentlist.ItemsSource = data as List<DropdownData>;
        }

        /// <summary>
        /// Raised only when a handler is attached, and with no payload, unlike the Cancel button,
        /// which passes the string "Cancel".
        /// </summary>
        private void Grid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (Result != null)
            {
                Result(this, new IPopupResult(IPopupResultType.Cancel));
            }
        }

        private void Button_Tapped(object sender, TappedRoutedEventArgs e)
        {
            switch ((sender as Button).Tag.ToString())
            {
                case "Cancel":
                    {
                        this.Result(this, new IPopupResult(IPopupResultType.Cancel, "Cancel"));
                    }
                    break;
                default:
                    {
                        // Flips the item's IsSelected, so false becomes true and a second tap on
                        // the same entry sets it back to false; the item is sent as Selected in
                        // both cases.
                        if (!((sender as Button).Tag as DropdownData).IsSelected)
                        {
                            ((sender as Button).Tag as DropdownData).IsSelected = true;
                        }
                        else
                        {
                            ((sender as Button).Tag as DropdownData).IsSelected = false;
                        }
                        // Kept on the public property so callers can read the last toggled item
                        // after handling the event.
                        selecteddata = (sender as Button).Tag as DropdownData;
                        if (selecteddata != null)
                            this.Result(this, new IPopupResult(IPopupResultType.Selected, selecteddata));
                        else
                            this.Result(this, new IPopupResult(IPopupResultType.Selected, ""));
                    }
                    break;
            }
        }
    }
}
