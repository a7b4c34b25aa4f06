/*
 * Asks the user to confirm registering and reports the answer through Result. A button tagged
 * "Register" raises a Selected result whose payload is "Register!", with the exclamation mark, so
 * listeners must compare against that text rather than the tag. "Cancel", or a tap on the
 * background grid, raises Cancel.
 */
using System;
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
    public sealed partial class RegisterPopup : UserControl
    {
        public event EventHandler<IPopupResult> Result;
        public RegisterPopup()
        {

            this.InitializeComponent();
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
            // Tags other than these two fall through to default and raise no event.
            switch ((sender as Button).Tag.ToString())
            {
                case "Register":
                    {
                        this.Result(this, new IPopupResult(IPopupResultType.Selected, "Register!"));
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
