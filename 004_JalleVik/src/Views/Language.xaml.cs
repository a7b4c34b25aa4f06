/*
 * A language-selection page that applies the tapped language as the app's primary language
 * override, registers it with the account service and moves on to RegionalMusic. On arrival it
 * records the window's physical pixel size in ApiUtility.resolution. LanguageSet first looks up
 * the account number. If one is found it posts a full account update; otherwise it posts a guest
 * registration. It makes up to three attempts, 3 seconds apart, before showing oopsMsg. The chosen
 * language stays in selectedLanguage so Button_Tapped_1 can resend it, and leaving the page clears
 * it and hides the error.
 */
using System;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Globalization;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using JalleVik.Utility;
using System.Threading;
using Windows.UI.Xaml.Input;
using System.Net.NetworkInformation;
using JalleVik.Controls;
using Windows.ApplicationModel.Core;
using Windows.UI.Core;
using Windows.Networking;
using Windows.Graphics.Display;
using JalleVik.Api.ApiHelper;

namespace JalleVik.Views
{
    public sealed partial class Language : Page
    {
        /// <summary>
        /// Holds the tag of the last tapped language button for Button_Tapped_1 to reuse. It is
        /// empty until a language button is tapped and is reset when the page is left.
        /// </summary>
        private string selectedLanguage = "";
        public Language()
        {
            this.InitializeComponent();
        }
        private async void Button_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // The button's Tag picks the language. Tags other than "en" and "hi" match no case, so
            // nothing is set or sent.
            selectedLanguage = ((sender as Button).Tag).ToString();
            switch (selectedLanguage)
            {
                case "en":
                    ApplicationLanguages.PrimaryLanguageOverride = "en";

                    await LanguageSet("en");
                    break;
                case "hi":
                    ApplicationLanguages.PrimaryLanguageOverride = "hi";
                    await LanguageSet("hi");
                    break;
            }
        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            setScreenResolution();
            base.OnNavigatedTo(e);
        }
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            oopsMsg.Visibility = Visibility.Collapsed;
            // Clearing the choice here means a later visit starts with no language selected.
            selectedLanguage = "";
        }
        private async void setScreenResolution()
        {
            // Runs on the main view's dispatcher because DisplayInformation.GetForCurrentView and
            // Window.Current are tied to the UI thread.
            await CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    DisplayInformation displayInfo = DisplayInformation.GetForCurrentView();
                    double scale = displayInfo.RawPixelsPerViewPixel;

                    // Width and height are both rounded to whole pixels, e.g. 400 x 2.4 and
                    // 666.67 x 2.4 give "960x1600".
                    ApiUtility.resolution = (Math.Round(Window.Current.Bounds.Width * scale)) +
                        "x" + (Math.Round(Window.Current.Bounds.Height * scale));

                });
        }
        private async Task LanguageSet(string lang)
        {
            // Each pass of the loop is one attempt. For example, failures on attempts 1 and 2 each
            // wait 3000 ms, and a third failure shows oopsMsg, about 6 seconds after the first
            // try.
            int tryCounter = 0;
            while (true)
            {

                tryCounter++;
                // Blocking hits on both language buttons keeps another tap from starting a second
                // request while this one runs.
                btnEn.IsHitTestVisible = false;
                btnHi.IsHitTestVisible = false;
                loader.Visibility = Visibility.Visible;
                // The account is fetched again on every attempt. A null or empty Msisdn sends the
                // attempt down the guest branch.
                msisdnData msisdn = await new Account().getAccount(new CancellationTokenSource());
                if (!string.IsNullOrEmpty(msisdn.Msisdn))
                {
                    var response = await new Account().postAccount(lang, "", "", DataBaseManager.HelperClass.AppSetting.WnsUrl
                        , "", "", msisdn.Msisdn, "", new CancellationTokenSource());
                    if (response.ResponseStatus)
                    {
                        // The whole response is stored as the user profile before the language and
                        // number are set on it, so those two values are written onto the stored
                        // object.
                        DataBaseManager.HelperClass.AppSetting.UserProfile = response;
                        DataBaseManager.HelperClass.AppSetting.UserLanguage = lang;
                        if (msisdn.Msisdn != null)
                            DataBaseManager.HelperClass.AppSetting.UserProfile.Msisdn = msisdn.Msisdn;
                        GoToRegional();
                        break;
                    }
                    else
                    {
                        if (tryCounter >= 3)
                        {
                            await Task.Delay(100);
                            oopsMsg.Visibility = Visibility.Visible;
                            loader.Visibility = Visibility.Collapsed;
                            break;
                        }
                        await Task.Delay(3000);
                    }
                }
                else
                {
                    // Guest registration sends only the language and the stored WNS URL.
                    var response = await new Account().postAccountGuest(lang, DataBaseManager.HelperClass.AppSetting.WnsUrl, new CancellationTokenSource());
                    if (response.ResponseStatus)
                    {
                        DataBaseManager.HelperClass.AppSetting.UserProfile = response;
                        DataBaseManager.HelperClass.AppSetting.UserLanguage = lang;

                        GoToRegional();
                        break;
                    }
                    else
                    {
                        if (tryCounter >= 3)
                        {
                            await Task.Delay(100);
                            oopsMsg.Visibility = Visibility.Visible;
                            loader.Visibility = Visibility.Collapsed;
                            break;
                        }
                        await Task.Delay(3000);
                    }
                }
            }
        }

        private void GoToRegional()
        {
            AnalyticHelper.SetAppInstalled();
            // Frame.Navigate returns false when the navigation does not happen, and that case is
            // turned into an exception.
            if (!this.Frame.Navigate(typeof(RegionalMusic), null))
            {
                throw new Exception("Failed to Language");
            }
        }

        private async void Button_Tapped_1(object sender, TappedRoutedEventArgs e)
        {
            // Hides the earlier error, then retries with the language kept from the last tap.
            oopsMsg.Visibility = Visibility.Collapsed;
            await LanguageSet(selectedLanguage);
        }
    }
}
