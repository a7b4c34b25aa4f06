/*
 * Serves a Support settings page, where one command reads a button's text and opens a store
 * review, the share UI, an email draft or a web page, or opens and closes the app tour. The Isopen
 * and SkipButtonVisibility properties are bound state, and closing the tour also drops the back
 * entry it added. Init must run first so that page load and save events can record the screen for
 * analytics. Sharing fills in its data through static handlers that read localized strings.
 */
using System;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.Email;
using Windows.System;
using JalleVik.Utility;
using Windows.ApplicationModel.Store;

namespace JalleVik.ViewModel.MySettings
{
    public class Support : IviewModel
    {
        private bool isopen = false;
        public bool Isopen
        {
            get { return isopen; }
            set
            {
                // Only a true-to-false change drops the back entry added by "App Tour", so it is
                // removed once. Setting false while already closed leaves the back entries alone.
                if (Isopen && !value)
                    BackManager.RemoveBack();
                isopen = value;
                RaisePropertyChanged("Isopen");
            }
        }

        /// <summary>
        /// Starts true, and every shown assignment (Skip and ClearCache) sets it back to true.
        /// </summary>
        private bool skipButtonVisibility = true;

        public bool SkipButtonVisibility
        {
            get { return skipButtonVisibility; }
            set
            {
                skipButtonVisibility = value;
                RaisePropertyChanged("SkipButtonVisibility");
            }
        }
        private RelayCommand button_Command;

        public RelayCommand Button_Command
        {
            get
            {
                // Built on the first get and reused after that, though the setter can replace it.
                // The parameter is matched by its ToString text, so a null parameter throws and
                // any text not listed does nothing.
                if (button_Command == null)
                    button_Command = new RelayCommand(
                        async obj =>
                        {
                            switch (obj.ToString())
                            {
                                case "Skip":
                                    // Closing through the property runs the setter's RemoveBack
                                    // when the tour was open.
                                    Isopen = false;
                                    SkipButtonVisibility = true;
                                    break;
                                case "Rate App":
                                    // The review link is built from CurrentApp.AppId, the store id
                                    // of the running app.
                                    await Windows.System.Launcher.LaunchUriAsync(new Uri("ms-windows-store:reviewapp?appid=" + CurrentApp.AppId));
                                    break;
                                case "Share App":
                                    {
                                        DataTransferManager dataTransferManager = DataTransferManager.GetForCurrentView();
                                        // The title and text are filled in only when the share UI
                                        // asks for data, so the handler has to be attached before
                                        // ShowShareUI. Each is removed first, so repeated taps and
                                        // visits keep one of each on the view's manager.
                                        dataTransferManager.DataRequested -= dataTransferManager_DataRequested;
                                        dataTransferManager.DataRequested += dataTransferManager_DataRequested;
                                        // Both handlers are static, so they compare equal across
                                        // instances and this removal also finds one attached by an
                                        // earlier Support instance.
                                        dataTransferManager.TargetApplicationChosen -= dataTransferManager_TargetApplicationChosen;
                                        dataTransferManager.TargetApplicationChosen += dataTransferManager_TargetApplicationChosen;
                                        DataTransferManager.ShowShareUI();
                                    }
                                    break;
                                case "FAQ":
                                    App.CurrentNavigationHelper.GotoWebView(new PrameterHelperWebView() { URL = "http://www.musicapp.example/music/faq.html", Title = "FAQs", Tag = "setting" });
                                    break;
                                case "App Tour":
                                    // The handler is attached before Isopen turns true, so a back
                                    // press while the tour is open reaches mainFrame_Backs.
                                    BackManager.AddBack().Backs += mainFrame_Backs;
                                    Isopen = true;
                                    break;
                                case "Contact Us":
                                    EmailMessage mail = new EmailMessage();
                                    mail.Subject = "Support Request";
                                    mail.Body = "";
                                    mail.To.Add(new EmailRecipient("support@musicapp.example", "Music App Support"));

                                    // Only the subject and one recipient are preset and the body
                                    // is empty, so the user writes and sends the message in the
                                    // compose UI.
                                    await EmailManager.ShowComposeNewEmailAsync(mail);
                                    break;
                                case "Terms of Use":
                                    App.CurrentNavigationHelper.GotoWebView(new PrameterHelperWebView() { URL = "http://www.musicapp.example/music/terms.html", Title = "Terms of Use", Tag = "setting" });
                                    break;
                                case "Privacy Policy":
                                    App.CurrentNavigationHelper.GotoWebView(new PrameterHelperWebView() { URL = "http://www.musicapp.example/music/privacyPolicy.html", Title = "Privacy Policy", Tag = "setting" });
                                    break;
                            }
                        });

                return button_Command;
            }
            set { button_Command = value; }
        }

        public override void ClearCache()
        {
            if (isInDesignMode)
                return;
            // The tour state is reset only when the navigation helper allows clearing the cache,
            // and otherwise an open tour stays open.
            if (navigationHelper.CanClearCache)
            {
                Isopen = false;
                SkipButtonVisibility = true;
            }
        }
         public override void Init(Windows.UI.Xaml.Controls.Page page)
        {
            // The load and save hooks are added after Initialize(page), and the page's state
            // events then drive the analytics calls below.
            Initialize(page);
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }
        private void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            // The screen id is set before the close is logged, and Distroy runs last.
            DataBaseManager.HelperClass.AppSetting.ScreenId = "SETTINGS";
            AnalyticHelper.SetScreenClosed();
            Distroy();
        }

        private void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            DataBaseManager.HelperClass.AppSetting.ScreenId = "SETTINGS";
            AnalyticHelper.SetScreenOpen();
        }
        private static void dataTransferManager_DataRequested(DataTransferManager s, DataRequestedEventArgs x)
        {
            // Both strings come from the "Resources" resource map for the current view, under the
            // keys AppShareTitle and AppShareMsg.
            x.Request.Data.Properties.Title = Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("AppShareTitle");
            x.Request.Data.SetText(Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources").GetString("AppShareMsg"));
        }
        private static void dataTransferManager_TargetApplicationChosen(DataTransferManager s, TargetApplicationChosenEventArgs f)
        {
            // Records the name of the target app the user picked, with fixed tags for an app
            // share.
            AnalyticHelper.SetItemShared(f.ApplicationName, "ABOUT_US", "", "App");
        }
        private void mainFrame_Backs(object sender, object e)
        {
            // Runs when the tour's back entry fires. Isopen is still true at that point, so the
            // setter also calls RemoveBack.
            Isopen = false;
        }


    }
}
