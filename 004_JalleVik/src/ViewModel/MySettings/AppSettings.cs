/*
 * View model for a settings page that exposes bindable profile, loading, reset-button, language
 * and toggle state, plus one command that dispatches on a string parameter. Init hooks the
 * navigation LoadState and SaveState events. LoadState fills the toggles and the language label
 * from the navigation parameter, but only while ProfileData is still null. The command handles
 * "Reset" and "Language" inline, and after confirmation replaces the window content with a new
 * Frame; every other tag goes to action. action flips one toggle and persists it, either to the
 * server through postProfile or to local settings. ClearCache nulls ProfileData, so the next
 * LoadState reads the parameter again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Globalization;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using JalleVik.Controls;
using JalleVik.Utility;
using JalleVik.Views;

namespace JalleVik.ViewModel.MySettings
{
    public class AppSettings : IviewModel
    {
        public Dictionary<string, string> popupcontent = new Dictionary<string, string>();
        private ProfileData profiledata;

        public ProfileData ProfileData
        {
            get { return profiledata; }
            set { profiledata = value; RaisePropertyChanged("ProfileData"); }
        }

        /// <summary>
        /// Typed as Visibility rather than bool so XAML can bind it directly to a spinner; it
        /// starts Collapsed.
        /// </summary>
        Visibility isloading = Visibility.Collapsed;

        public Visibility Isloading
        {
            get { return isloading; }
            set { isloading = value; RaisePropertyChanged("Isloading"); }
        }

        /// <summary>
        /// Hidden by default; LoadState makes it Visible only when the incoming profile has a
        /// non-null Msisdn.
        /// </summary>
        Visibility resetButtonVisibility = Visibility.Collapsed;

        public Visibility ResetButtonVisibility
        {
            get { return resetButtonVisibility; }
            set { resetButtonVisibility = value; RaisePropertyChanged("ResetButtonVisibility"); }
        }

        /// <summary>
        /// Holds the language's display text, not its code; the code itself lives in the stored
        /// UserLanguage setting.
        /// </summary>
        private string userLanguage;

        public string UserLanguage
        {
            get { return userLanguage; }
            set { userLanguage = value; RaisePropertyChanged("UserLanguage"); }
        }

        private bool notification;

        public bool Notification
        {
            get { return notification; }
            set { notification = value; RaisePropertyChanged("Notification"); }
        }

        private bool playlist;

        public bool Playlist
        {
            get { return playlist; }
            set { playlist = value; RaisePropertyChanged("Playlist"); }
        }

        /// <summary>
        /// Mirrors the stored DownloadOverWifiOnly setting, which is kept as a string:
        /// bool.ToString writes "True" or "False", and Convert.ToBoolean reads it back in
        /// LoadState.
        /// </summary>
        private bool network;

        public bool Network
        {
            get { return network; }
            set { network = value; RaisePropertyChanged("Network"); }
        }

        private RelayCommand button_Command;

        public RelayCommand Button_Command
        {
            get
            {
                // Created lazily on the first get and reused afterwards. If obj is null, ToString
                // throws inside the try, the empty catch swallows the exception, and nothing
                // happens.
                return button_Command ?? (button_Command = new RelayCommand(async obj =>
                   {

                       try
                       {
                           String command = obj.ToString();
                           switch (command)
                           {
                               case "Reset":
                                   // Users without an Msisdn get a registration prompt instead of
                                   // the reset dialog; only a result of "1" navigates to
                                   // registration.
                                   if (DataBaseManager.HelperClass.AppSetting.UserProfile.Msisdn == null)
                                   {
                                       string x = await new CustomDialogs().RegistrationRequest();
                                       switch (x)
                                       {
                                           case "1":
                                               App.CurrentNavigationHelper.GoRegister();
                                               break;

                                           default:
                                               break;
                                       }

                                   }
                                   else
                                   {
                                       string x = await new CustomDialogs().GenericDialog(ResourceLoader.GetForCurrentView("Resources").GetString("ResetAccountTitle"),
                                            ResourceLoader.GetForCurrentView("Resources").GetString("ResetAccountMsg"),
                                            ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"),
                                            ResourceLoader.GetForCurrentView("Resources").GetString("OkTilte"), 0);
                                       // Only "1" (the confirm choice) runs the reset; any other
                                       // result leaves the app untouched.
                                       switch (x)
                                       {
                                           case "1":
                                               #region reset app code

                                               Isloading = Visibility.Visible;
                                               new ContentHelper().ResetApp();
                                               Isloading = Visibility.Collapsed;
                                               // Swapping Window.Current.Content for a fresh Frame
                                               // discards the current page stack, so the app
                                               // restarts on the Language page with the language
                                               // override forced back to "en".
                                               Frame mainFrame1 = new Frame();
                                               Window.Current.Content = mainFrame1;
                                               ApplicationLanguages.PrimaryLanguageOverride = "en";
                                               await Task.Delay(500);
                                               // The AppSetting instance is created only to reach
                                               // the FirstTime setter, which marks the next start
                                               // as a first run.
                                               new DataBaseManager.HelperClass.AppSetting().FirstTime = true;
                                               // A new Frame has null Content, so this check always
                                               // passes and Navigate runs; a false result throws,
                                               // and the outer catch silently absorbs it.
                                               if (mainFrame1.Content == null)
                                               {
                                                   if (!mainFrame1.Navigate(typeof(JalleVik.Views.Language)))
                                                   {
                                                       throw new Exception("Failed to Dashboard");
                                                   }
                                               }

                                               #endregion

                                               break;

                                           default:
                                               break;
                                       }
                                   }
                                   break;


                               case "Language":
                                   {
                                       // The current language code is passed in so the returned
                                       // items can carry an IsSelected flag; an empty list skips
                                       // the popup entirely.
                                       List<DropdownData> listkeyvalue = new DropdownData().GetAppLanguage(DataBaseManager.HelperClass.AppSetting.UserLanguage);

                                       if (listkeyvalue.Count != 0)
                                       {
                                           IPopupResult result1 = await new PopupHelper(PopUpTypes.downloadsettings, listkeyvalue, ResourceLoader.GetForCurrentView("Resources").GetString("SelectlanguageTitle")).ShowAsync();
                                           if (result1.Type == IPopupResultType.Selected)
                                           {
                                               string x = result1.Data.ToString();
                                               // A dismissed popup still reports Selected, with
                                               // data whose text is "Cancel"; any other result is
                                               // treated as a DropdownData choice.
                                               if (x != "Cancel")
                                               {
                                                   //ok Selected
                                                   DropdownData _test = result1.Data as DropdownData;

                                                   // The "@" placeholder in the localized message is
                                                   // replaced by the chosen language's display name,
                                                   // e.g. "Change to @?" becomes "Change to Hindi?".
                                                   var result = await new CustomDialogs().GenericDialog(ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"),
                                                ResourceLoader.GetForCurrentView("Resources").GetString("LanguageChangeAlertMsg").Replace("@", _test.DisplayText),
                                                ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"),
                                                ResourceLoader.GetForCurrentView("Resources").GetString("OkTilte"), 0);

                                                   switch (result.ToString())
                                                   {
                                                       case "1":
                                                           //OK change
                                                           #region
                                                           Isloading = Visibility.Visible;

                                                           DataBaseManager.HelperClass.AppSetting.UserLanguage = _test.ValueData;
                                                           // "hi" is the only code mapped to its own override;
                                                           // any other value falls back to "en".
                                                           if (_test.ValueData == "hi") ApplicationLanguages.PrimaryLanguageOverride = "hi";
                                                           else ApplicationLanguages.PrimaryLanguageOverride = "en";

                                                           AnalyticHelper.SetAppLanguageChanged();

                                                           UserLanguage = _test.DisplayText;

                                                           // The new language is stored before cached data is
                                                           // deleted and the dashboard is refetched, so the
                                                           // reload uses it. The play queue is emptied too,
                                                           // because queued items belong to the old content.
                                                           await new ItemDataHelper().DeleteFile();
                                                           App.CurrentNavigationHelper.RemoveAllSongFromQueue();
                                                           new ContentHelper().Clear();
                                                           await new ContentHelper().setDashboardData(true);

                                                           Isloading = Visibility.Collapsed;
                                                           // A new root Frame rebuilds the UI from the
                                                           // mainFrame page, which makes the new
                                                           // PrimaryLanguageOverride take effect on screen.
                                                           Frame mainFrame = new Frame();
                                                           Window.Current.Content = mainFrame;

                                                           if (mainFrame.Content == null)
                                                           {
                                                               if (!mainFrame.Navigate(typeof(JalleVik.Views.mainFrame)))
                                                               {
                                                                   throw new Exception("Failed to Dashboard");
                                                               }
                                                           }


                                                           #endregion
                                                           break;

                                                       default:
                                                           break;
                                                   }
                                               }
                                           }
                                       }
                                   }
                                   break;
                               default:
                                   // Any tag other than "Reset" or "Language" goes here; action is
                                   // async void, so it is neither awaited nor able to report
                                   // failure back.
                                   action(obj.ToString());
                                   break;
                           }
                       }
                       catch (Exception) { }
                   }));
            }
            set
            {
                button_Command = value;
            }
        }

        /// <summary>
        /// Errors are swallowed by this method's own catch, so a failed network call leaves the
        /// toggle already flipped and shows nothing.
        /// </summary>
        public async void action(string tag)
        {
            try
            {
                switch (tag)
                {
                    case "Notification":
                        // The toggle flips locally before the request. postProfile gets null for
                        // every field except notifications, so only that field is sent.
                        if (!Notification) { Notification = true; } else { Notification = false; }
                        ProfileData result1 = await new Account().postProfile(DataBaseManager.HelperClass.AppSetting.UserProfile.Token,
                                DataBaseManager.HelperClass.AppSetting.UserProfile.Uid, null, null, null, null, null, null, Notification,
                                new System.Threading.CancellationTokenSource());
                        // A dialog appears only when the response failed and carries error text;
                        // either way, the stored profile then takes whatever Notifications value
                        // came back.
                        if (!result1.ResponseStatus && !string.IsNullOrEmpty(result1.Error))
                        {
                            await new CustomDialogs().InfoDialog(result1.Error, ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"));
                        }
                        DataBaseManager.HelperClass.AppSetting.UserProfile.Notifications = result1.Notifications;
                        // Self-assignment re-runs the UserProfile property setter with the mutated
                        // object, so the changed field goes through the same path as a full
                        // update.
                        DataBaseManager.HelperClass.AppSetting.UserProfile = DataBaseManager.HelperClass.AppSetting.UserProfile;
                        break;
                    // Network usage is stored only locally, with no server call.
                    case "Network usage":
                        if (!Network) Network = true; else Network = false;
                        DataBaseManager.HelperClass.AppSetting.DownloadOverWifiOnly = Network.ToString();
                        break;
                    case "Playlist":
                        if (Playlist) Playlist = false; else Playlist = true;
                        // This mirrors the notification branch, except that the Playlist value
                        // goes in the auto-playlist slot of postProfile.
                        ProfileData result = await new Account().postProfile(DataBaseManager.HelperClass.AppSetting.UserProfile.Token,
                                DataBaseManager.HelperClass.AppSetting.UserProfile.Uid, null, null, null, null, null, Playlist, null,
                                new System.Threading.CancellationTokenSource());
                        if (!result.ResponseStatus && !string.IsNullOrEmpty(result.Error))
                        {
                            await new CustomDialogs().InfoDialog(result.Error, ResourceLoader.GetForCurrentView("Resources").GetString("AppNameTitle"));
                        }
                        DataBaseManager.HelperClass.AppSetting.UserProfile.AutoPlaylists = result.AutoPlaylists;
                        DataBaseManager.HelperClass.AppSetting.UserProfile = DataBaseManager.HelperClass.AppSetting.UserProfile;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// In design mode nothing is reset. Otherwise state is cleared only when the navigation
        /// helper allows it, and nulling ProfileData makes the next LoadState repopulate from the
        /// navigation parameter.
        /// </summary>
        public override void ClearCache()
        {
            if (isInDesignMode)
                return;
            if (navigationHelper.CanClearCache)
            {
                //view
                ProfileData = null;
                Isloading = Visibility.Collapsed;
                ResetButtonVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Handlers are attached after Initialize(page). Each Init call adds another pair, since +=
        /// does not replace existing subscriptions.
        /// </summary>
        public override void Init(Page page)
        {
            Initialize(page);
            navigationHelper.LoadState += new LoadStateEventHandler(navigationHelper_LoadState);
            navigationHelper.SaveState += new SaveStateEventHandler(navigationHelper_SaveState);
        }

        /// <summary>
        /// ScreenId is set before the screen-closed analytics event, so that event is recorded
        /// against "SETTINGS"; Distroy runs last.
        /// </summary>
        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            DataBaseManager.HelperClass.AppSetting.ScreenId = "SETTINGS";
            AnalyticHelper.SetScreenClosed();
            Distroy();
        }

        void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            DataBaseManager.HelperClass.AppSetting.ScreenId = "SETTINGS";
            AnalyticHelper.SetScreenOpen();
            // A cached ProfileData is kept when returning to the page. If the parameter is not a
            // ProfileData, "as" yields null and the next line throws a NullReferenceException,
            // which is not caught here.
            if (ProfileData == null)
            {
                ProfileData = e.NavigationParameter as ProfileData;
                Playlist = ProfileData.AutoPlaylists;
                Notification = ProfileData.Notifications;
                var x = new DropdownData().GetAppLanguage(DataBaseManager.HelperClass.AppSetting.UserLanguage);
                // If several items are flagged as selected, the last one wins; if none is,
                // UserLanguage stays null.
                foreach (DropdownData item in x)
                {
                    if (item.IsSelected)
                    {
                        UserLanguage = item.DisplayText;
                    }
                }

                if (ProfileData.Msisdn != null)
                {
                    ResetButtonVisibility = Visibility.Visible;
                }
                // An unset or empty setting leaves Network at its default of false; a non-boolean
                // string makes Convert.ToBoolean throw a FormatException.
                if (!string.IsNullOrEmpty(DataBaseManager.HelperClass.AppSetting.DownloadOverWifiOnly))
                {
                    Network = Convert.ToBoolean(DataBaseManager.HelperClass.AppSetting.DownloadOverWifiOnly);
                }
            }
        }
    }
}
