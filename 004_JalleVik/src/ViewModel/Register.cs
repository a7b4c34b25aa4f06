/*
 * View model for a registration page that collects a mobile number and starts verification. Init
 * must run first to bind the page and attach the load and save handlers. ContinueButton_Command
 * checks the number and asks the user to confirm it. On confirmation it calls postotp and moves to
 * verification with the returned ProfileData, or shows the returned error. SkipButton_Command goes
 * straight to the UserProfile setting. ClearCache resets the bound fields.
 */
using System;
using System.Text;
using System.Threading;
using JalleVik.Utility;
using Windows.ApplicationModel.Resources;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
#region DataClass
using JalleVik.Api.DataClass;
#endregion 
#region DataMehodClass
using JalleVik.Api.MethodClass;
#endregion
#region CustomDialouges
using JalleVik.Controls;
#endregion 
namespace JalleVik.ViewModel
{
    public class Register : IviewModel
    {
        /// <summary>
        /// Set by Init and kept so the page's cache mode can be changed.
        /// </summary>
        public Windows.UI.Xaml.Controls.Page _page = null;
        private ProfileData profileData;
        public ProfileData ProfileData
        {
            get { return profileData; }
            set
            {
                profileData = value;
                RaisePropertyChanged("ProfileData");
            }
        }
        /// <summary>
        /// Initialize(page) runs before the handlers are attached to navigationHelper.
        /// NavigationCacheMode.Required keeps this page instance cached, so its bindings survive
        /// returning to it.
        /// </summary>
        public override void Init(Windows.UI.Xaml.Controls.Page page)
        {
            Initialize(page);

            _page = page;
            _page.NavigationCacheMode = NavigationCacheMode.Required;
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }
        /// <summary>
        /// Bound visibility for a busy indicator; it starts Collapsed and is shown only while the
        /// OTP request is pending.
        /// </summary>
        private Visibility _isloading = Visibility.Collapsed;
        public Visibility Isloading
        {
            get
            {
                return _isloading;
            }
            set
            {
                _isloading = value;
                RaisePropertyChanged("Isloading");
            }
        }
        #region Register SkipButton Command
        private RelayCommand skipButton_Command;
        public RelayCommand SkipButton_Command
        {
            get
            {
                // The command is created lazily on first access and then reused; the setter can
                // replace it.
                if (this.skipButton_Command == null)
                {
                    this.skipButton_Command = new RelayCommand(async obj => {
                        navigationHelper.GotoSetting(DataBaseManager.HelperClass.AppSetting.UserProfile);
                   });
                }
                return this.skipButton_Command;
            }
            set { this.skipButton_Command = value; }
        }
        #endregion
        #region Register ContinueButton Command
        private RelayCommand continueButton_Command;
        public RelayCommand ContinueButton_Command
        {
            get
            {
                if (this.continueButton_Command == null)
                {
                    this.continueButton_Command = new RelayCommand(async obj => {
                        // Only the length is checked: any 10-character string goes on to
                        // confirmation, while "98765" (5 characters) or null shows the
                        // MobileNoError dialog.
                        if (!string.IsNullOrEmpty(MobileNumber) && MobileNumber.Length == 10)
                        {
                             // The "@" in the ConfirmationMsg resource is replaced by the entered
                             // number before the dialog is shown.
                             object dialogresult = await new CustomDialogs().ConfirmDialog(ResourceLoader.GetForCurrentView("Resources").GetString("ConfirmationMsg").Replace("@", MobileNumber));
                            string result = dialogresult.ToString();
                            switch (result)
                            {
                                // A result of "1" is the confirming choice; "0" and any other
                                // result close without doing anything.
                                case "1":
                                    Isloading = Visibility.Visible;
                                    ProfileData login = await new Account().postotp(MobileNumber, new CancellationTokenSource());
                                    // On a true ResponseStatus, the returned object becomes
                                    // ProfileData and is handed to verification; otherwise its
                                    // Error text is shown under the AppNameTitle caption.
                                    if (login.ResponseStatus)
                                    {
                                        ProfileData = login;
                                        navigationHelper.GoVerification(ProfileData);
                                    }
                                    else
                                    {
                                        await new CustomDialogs().InfoDialog(login.Error, ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"));
                                    }
                                    // Reset after both outcomes, so the indicator hides whether
                                    // navigation happened or an error dialog was dismissed.
                                    Isloading = Visibility.Collapsed;
                                    break;
                                case "0":
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            await new CustomDialogs().InfoDialog(ResourceLoader.GetForCurrentView("Resources").GetString("MobileNoError"), ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"));
                        }
                    });
                }
                return this.continueButton_Command;
            }
            set { this.continueButton_Command = value; }
        }
        #endregion

        private string mobileNumber;
        public string MobileNumber
        {
            get { return mobileNumber; }
            set
            {
                mobileNumber = value;
                RaisePropertyChanged("MobileNumber");
            }
        }


        /// <summary>
        /// Runs when the page is left: it records the screen id, reports the screen as closed to
        /// analytics, then calls Distroy.
        /// </summary>
        private void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            DataBaseManager.HelperClass.AppSetting.ScreenId = "REGISTER";
            AnalyticHelper.SetScreenClosed();
            Distroy();
        }

        /// <summary>
        /// Mirrors SaveState on arrival, so the analytics open and close events are paired under
        /// the same "REGISTER" id.
        /// </summary>
        private void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            DataBaseManager.HelperClass.AppSetting.ScreenId = "REGISTER";
            AnalyticHelper.SetScreenOpen();
        }

        public override void ClearCache()
        {
            // Skipped in the designer so design-time data is left untouched.
            if (isInDesignMode)
                return;

            // Fields are cleared only when navigationHelper allows it, so a new visit starts with
            // an empty number and no profile.
            if (navigationHelper.CanClearCache)
            {
                MobileNumber = null;
                Isloading = Visibility.Collapsed;
                ProfileData = null;
            }
          
        }
    }
}
