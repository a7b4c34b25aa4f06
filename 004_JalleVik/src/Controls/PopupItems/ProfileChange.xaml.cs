/*
 * Offers photo actions in a popup and reports the chosen one through Result. Buttons are told
 * apart by their Tag: "Change Photo" and "Remove Photo" raise a Selected result carrying that same
 * text, "Cancel" raises a Cancel result, and any other tag raises nothing. Tapping the background
 * grid also cancels, with no payload.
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

namespace JalleVik.Controls.PopupItems
{
    public sealed partial class ProfileChange : UserControl
    {
        Dictionary<string, string> collection = new Dictionary<string, string>();
        public event EventHandler<IPopupResult> Result;
        public ProfileChange()
        {

            this.InitializeComponent();
        }

        /// <summary>
        /// The handler check means a tap made before anyone subscribes is simply ignored.
        /// </summary>
        private void Grid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (Result != null)
            {
                Result(this, new IPopupResult(IPopupResultType.Cancel));
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Tag is compared as text, so the tags set on the buttons must match these cases
            // exactly, including letter case and spacing.
            switch ((sender as Button).Tag.ToString())
            {
                case "Change Photo":
                    {
                        this.Result(this, new IPopupResult(IPopupResultType.Selected, "Change Photo"));
                    }
                    break;
                case "Remove Photo":
                    {
                        this.Result(this, new IPopupResult(IPopupResultType.Selected, "Remove Photo"));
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
    }
}
