/*
 * Drives a PIN verification screen where the user enters a four-digit PIN sent to their mobile
 * number, while a one-minute countdown runs before a call-me option becomes available. Navigation
 * LoadState seeds the profile and mobile number from the navigation parameter and starts a
 * one-second DispatcherTimer. timer_Tick counts down through the Time property, whose setter stops
 * the timer and flips the visual state at "0.00". The commands call the account API to verify the
 * PIN, resend it or request a call. Because the page is cached, ClearCache must reset the state so
 * that the next LoadState starts again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Windows.UI.Xaml;
using Windows.ApplicationModel.Resources;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using JalleVik.Utility;
using JalleVik.Controls;
using System.Dynamic;
using Windows.Storage;

namespace JalleVik.ViewModel
{
    /// <summary>
    /// View model bound to the verification page; every property setter raises change notification
    /// so the bound UI updates.
    /// </summary>
    public class Verify : IviewModel
    {
        /// <summary>
        /// Colour shown while the countdown runs; the Time setter and the call command swap it with
        /// "#009ec8" when the state changes.
        /// </summary>
        private string backgroundColor = "#AED0DA";

        public string BackgroundColor
        {
            get
            {
                return backgroundColor;
            }
            set
            {
                backgroundColor = value;
                RaisePropertyChanged("BackgroundColor");
            }
        }
        
        /// <summary>
        /// False while the countdown runs; set true by the Time setter when the countdown reaches
        /// zero and back to false when a call is requested.
        /// </summary>
        private bool enableVisibility = false;

        public bool EnableVisibility
        {
            get { return enableVisibility; }
            set { enableVisibility = value; RaisePropertyChanged("EnableVisibility"); }
        }
        public Dictionary<string, string> popupcontent = new Dictionary<string, string>();

        /// <summary>
        /// Seconds left in the countdown, starting at 60; timer_Tick decrements this field
        /// directly, so TimeCounter itself raises no notification on each tick.
        /// </summary>
        private int timeCounter = 60;

        public int TimeCounter
        {
            get { return timeCounter; }
            set { timeCounter = value; RaisePropertyChanged("TimeCounter"); }
        }

        /// <summary>
        /// Countdown text in minutes.seconds form; it starts at "1.00" to match a counter of 60.
        /// </summary>
        private string time = "1.00";

        public string Time
        {
            get { return time; }
            // The text "0.00" is only produced when the counter reaches zero, so this setter ends
            // the countdown: it stops the timer, sets EnableVisibility and switches the colour.
            set
            {
                time = value; 
                if(time=="0.00")
                {
                    Timer.Stop();
                    EnableVisibility = true;
                    BackgroundColor = "#009ec8";
                }
                RaisePropertyChanged("Time");
            }
        }

        /// <summary>
        /// Created in LoadState, so Timer is null until the page has loaded with no profile; the
        /// call command and ClearCache use it through Timer.
        /// </summary>
        private DispatcherTimer timer;

        public Windows.UI.Xaml.DispatcherTimer Timer
        {
            get { return timer; }
            set { timer = value; }
        }

        /// <summary>
        /// Holds the profile passed in on navigation; its Msisdn is the number sent with the PIN,
        /// and a successful resend replaces it.
        /// </summary>
        private Api.DataClass.ProfileData profileData;

        public Api.DataClass.ProfileData ProfileData
        {
            get { return profileData; }
            set { profileData = value; RaisePropertyChanged("ProfileData"); }
        }

        private RelayCommand skipButton_Command;

        public RelayCommand SkipButton_Command
        {
            get 
            {
                if (skipButton_Command == null)
                {
                    // Leaves verification without submitting a PIN and goes to the home page.
                    skipButton_Command = new RelayCommand(async (obj) =>
                    {
                        navigationHelper.GoHome();
                    });
                }
                return skipButton_Command;
            }
            set { skipButton_Command = value; }
        }

        private RelayCommand callmeButton_Command;

        public RelayCommand CallmeButton_Command
        {
            get
            {
                if (callmeButton_Command == null)
                {
                    // Does nothing when no mobile number is set; otherwise shows the call-me popup
                    // for MobileNumber.
                    callmeButton_Command = new RelayCommand(async (obj) =>
                    {
                        if (!string.IsNullOrEmpty(mobileNumber))
                        {
                            popupcontent.Clear();
                            var result = await new PopupHelper(PopUpTypes.CallmePopup, null, MobileNumber).ShowAsync();
                            switch (result.Type)
                            {
                                // The popup data must contain "Call" and "Mobile" keys; only the
                                // "Call" value leads to a request.
                                case IPopupResultType.Selected:
                                    {
                                        Dictionary<string, string> obj2 = result.Data as Dictionary<string, string>;
                                        string visit = obj2["Call"];
                                        switch (visit)
                                        {
                                            case "Call":
                                                {
                                                    CallMsgVisibility = Visibility.Visible;
                                                    // Requests the PIN by phone call for the number the
                                                    // popup returned, and shows the call message while
                                                    // it runs.
                                                    Api.DataClass.ProfileData profiledata = await new Api.MethodClass.Account().postRequestOtpCall(obj2["Mobile"], new System.Threading.CancellationTokenSource());
                                                    if (!profiledata.ResponseStatus && !string.IsNullOrEmpty(profiledata.Error))
                                                    {
                                                        await new CustomDialogs().InfoDialog(profiledata.Error, ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"));
                                                    }
                                                    // The countdown restarts whether or not the request
                                                    // succeeded; the next tick moves the counter to 59
                                                    // and the text to "0.59".
                                                    TimeCounter = 60;
                                                    EnableVisibility = false;
                                                    BackgroundColor = "#AED0DA";
                                                    Timer.Start();
                                                }
                                                break;
                                        }
                                    }
                                    break;
                                // Any other popup result, such as a dismissal, hides the call
                                // message.
                                default:
                                    {
                                        CallMsgVisibility = Visibility.Collapsed;
                                    }
                                    break;
                            }
                        }
                    });
                }
                return callmeButton_Command;
            }
            set { callmeButton_Command = value; }
        }

        private RelayCommand continueButton_Command;

        public RelayCommand ContinueButton_Command
        {
            get
            {
                if (continueButton_Command == null)
                {
                    continueButton_Command = new RelayCommand(async (obj) =>
                    {
                        // The PIN must be exactly four characters; anything else skips the request
                        // and shows PinVerifyMsg.
                        if (!string.IsNullOrEmpty(VerifyPinNumber) && VerifyPinNumber.Length == 4)
                        {
                            Isloading = Visibility.Visible;
                            // Sends the stored language, token, uid and WNS URL along with the PIN
                            // and the profile's Msisdn; the two empty strings are passed as they
                            // stand.
                            Api.DataClass.ProfileData profiledata = await new Api.MethodClass.Account().postAccount(DataBaseManager.HelperClass.AppSetting.UserLanguage, DataBaseManager.HelperClass.AppSetting.UserProfile.Token, DataBaseManager.HelperClass.AppSetting.UserProfile.Uid, DataBaseManager.HelperClass.AppSetting.WnsUrl, "", VerifyPinNumber, ProfileData.Msisdn, "", new System.Threading.CancellationTokenSource());
                            if (profiledata.ResponseStatus)
                            {
                                // On success the returned profile replaces the stored user
                                // profile, and the next call uses its token and uid.
                                ProfileData = profiledata;
                                DataBaseManager.HelperClass.AppSetting.UserProfile = ProfileData;
                              // Subscription status is stored only if the call succeeded;
                              // otherwise any previously stored status is kept and checked below.
                              Api.DataClass.SubscriptionData data = await new Api.MethodClass.Account().getMusicSubscriptionStatus(DataBaseManager.HelperClass.AppSetting.UserProfile.Token, DataBaseManager.HelperClass.AppSetting.UserProfile.Uid, new System.Threading.CancellationTokenSource());
                                    if (data.ResponseStatus)
                                    {
                                        DataBaseManager.HelperClass.AppSetting.SubscriptionData = data;
                                    }

                                    // Only the status text "SUBSCRIBED_GRACE_EXCEEDED" shows the
                                    // subscription prompt on the main frame's view model.
                                    if (
                                      DataBaseManager.HelperClass.AppSetting.SubscriptionData != null && DataBaseManager.HelperClass.AppSetting.SubscriptionData.Status == "SUBSCRIBED_GRACE_EXCEEDED")
                                    {
                                        // Assumes the window content is a Frame hosting mainFrame;
                                        // the casts give null otherwise and the next lines would
                                        // fail.
                                        var frame = Window.Current.Content as Frame;
                                        var mFrame = frame.Content as JalleVik.Views.mainFrame;
                                        mFrame._viewModel.SuscriptionVisibility = Visibility.Visible;
                                    }
                                
                                AnalyticHelper.SetUserProfileCreated();
                                // Navigates to the profile page with the new profile; the loading
                                // indicator is still hidden afterwards.
                                navigationHelper.GoProfile(DataBaseManager.HelperClass.AppSetting.UserProfile);
                            }
                            else if (profiledata.Error == "Bad Request")
                            {
                                AnalyticHelper.SetRegistrationFailed("WRONG_OTP");
                                await new CustomDialogs().InfoDialog(ResourceLoader.GetForCurrentView("Resources").GetString("IncorrectPinMsg"), ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"));
                            }
                            else
                            {
                                AnalyticHelper.SetRegistrationFailed("NETWORK_FAILURE");
                                await new CustomDialogs().InfoDialog(profiledata.Error, ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"));
                            }
                            // Reached from every branch of the request, so the loading indicator
                            // never stays visible after a response.
                            Isloading = Visibility.Collapsed;
                            profiledata = null;
                        }
                        else
                        {
                            AnalyticHelper.SetRegistrationFailed("WRONG_OTP");
                            await new CustomDialogs().InfoDialog(ResourceLoader.GetForCurrentView("Resources").GetString("PinVerifyMsg"), ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"));
                        }
                    });
                }
                return continueButton_Command;
            }
            set { continueButton_Command = value; }
        }

        private RelayCommand resendPinButton_Command;

        public RelayCommand ResendPinButton_Command
        {
            get
            {
                if (resendPinButton_Command == null)
                {
                    // Like the call command, this needs a mobile number and acts only on a
                    // Selected popup result whose "Send" value is "Send".
                    resendPinButton_Command = new RelayCommand(async (obj) =>
                    {
                        if (!string.IsNullOrEmpty(mobileNumber))
                        {
                            var result = await new PopupHelper(PopUpTypes.ResendPin, null, MobileNumber).ShowAsync();
                            switch (result.Type)
                            {
                                case IPopupResultType.Selected:
                                    {
                                        Dictionary<string, string> obj2 = result.Data as Dictionary<string, string>;
                                        string visit = obj2["Send"];
                                        switch (visit)
                                        {
                                            case "Send":
                                                {
                                                    Isloading = Visibility.Visible;
                                                    // A new OTP is requested for the popup's number, and
                                                    // a successful response replaces ProfileData so that
                                                    // Continue sends the new Msisdn. The countdown is
                                                    // left as it is.
                                                    Api.DataClass.ProfileData profiledata = await new Api.MethodClass.Account().postotp(obj2["Mobile"], new System.Threading.CancellationTokenSource());
                                                    if (profiledata.ResponseStatus)
                                                    {
                                                        ProfileData = profiledata;
                                                        // Shows a NewPin info alert; the trailing 0 is
                                                        // passed as it stands.
                                                        new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("NewPin"), AlertType.Info,0);
                                                    }
                                                    else if (!string.IsNullOrEmpty(profiledata.Error))
                                                    {
                                                        await new CustomDialogs().InfoDialog(profiledata.Error, ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"));
                                                    }
                                                    Isloading = Visibility.Collapsed;
                                                }
                                                break;
                                        }
                                    }
                                    break;
                            }
                        }
                    });
                }
                return resendPinButton_Command;
            }
            set { resendPinButton_Command = value; }
        }


        string mobileNumber;

        public string MobileNumber
        {
            get { return mobileNumber; }
            set { mobileNumber = value; RaisePropertyChanged("MobileNumber"); }
        }

        string verifyPinNumber;

        public string VerifyPinNumber
        {
            get { return verifyPinNumber; }
            set { verifyPinNumber = value; RaisePropertyChanged("VerifyPinNumber"); }
        }

        public Page _page;

        /// <summary>
        /// Must run before navigation events fire, because it subscribes the LoadState and
        /// SaveState handlers.
        /// </summary>
        public override void Init(Page page)
        {
            Initialize(page);
            _page = page;
            // Required caching keeps this page instance, and with it this view model's state, when
            // the user navigates back.
            _page.NavigationCacheMode = NavigationCacheMode.Required;
            navigationHelper.LoadState += new LoadStateEventHandler(navigationHelper_LoadState);
            navigationHelper.SaveState += new SaveStateEventHandler(navigationHelper_SaveState);
        }

        /// <summary>
        /// Runs once a second: 60 gives "0.59" (59/60 = 0 and 59%60 = 59), then 0 gives "0.00",
        /// which the Time setter treats as the end.
        /// </summary>
        void timer_Tick(object sender, object e)
        {
            if(TimeCounter > 0)
            {
                --timeCounter;
                string minutes = (timeCounter / 60).ToString("0");
	            string seconds = (timeCounter % 60).ToString("00");

                Time = minutes + "." + seconds;
                // When the counter hits zero the call message is hidden as well, so the user is no
                // longer shown a call in progress.
                if(TimeCounter == 0)
                {
                    CallMsgVisibility = Visibility.Collapsed;
                }
            }
            else
            {
                timer.Stop();
            }
        }

        /// <summary>
        /// Records the screen id and the close event before Distroy runs when the page is left.
        /// </summary>
        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            DataBaseManager.HelperClass.AppSetting.ScreenId = "VERIFY_PIN";
            AnalyticHelper.SetScreenClosed();
            Distroy();
        }

        /// <summary>
        /// Records the screen as open on every load, including when a cached page is shown again.
        /// </summary>
        void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            DataBaseManager.HelperClass.AppSetting.ScreenId = "VERIFY_PIN";
            AnalyticHelper.SetScreenOpen();
            // A cached page keeps its ProfileData, so a return visit continues the existing
            // countdown. Only after ClearCache nulls it is the parameter read again and a new
            // timer started.
            if (ProfileData == null)
            {
                ProfileData = e.NavigationParameter as Api.DataClass.ProfileData;
                // Assumes the navigation parameter is a ProfileData; any other value leaves
                // ProfileData null and this line would fail.
                MobileNumber = ProfileData.Msisdn;
                timer = new DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 1);
                timer.Tick += timer_Tick;
                timer.Start();
            }
        }

        public override void ClearCache()
        {
            // Design-time instances skip the reset, since Timer is never created there.
            if (isInDesignMode) return;
            // The reset happens only when the navigation helper allows the cache to be cleared.
            if (navigationHelper.CanClearCache)
            {
                ProfileData = null;
                MobileNumber = null;
                VerifyPinNumber = null;
                EnableVisibility = false;
                BackgroundColor = "#AED0DA";
                Timer.Stop();
                // The counter and text are reset through their fields, so no change notification
                // is raised and the bound text stays as it was until the next countdown writes
                // Time.
                timeCounter = 60;
                time = "1.00";
            }
        }

        /// <summary>
        /// Shown while the verify and resend requests are running.
        /// </summary>
        private Visibility _isloading = Visibility.Collapsed;

        public Visibility Isloading
        {
            get { return _isloading; }
            set { _isloading = value; RaisePropertyChanged("Isloading"); }
        }

        /// <summary>
        /// Made visible when a call is requested, and hidden when the popup is dismissed or the
        /// countdown reaches zero.
        /// </summary>
        private Visibility callMsgVisibility = Visibility.Collapsed;

        public Visibility CallMsgVisibility
        {
            get { return callMsgVisibility; }
            set { callMsgVisibility = value; RaisePropertyChanged("CallMsgVisibility"); }
        }
    }
}
