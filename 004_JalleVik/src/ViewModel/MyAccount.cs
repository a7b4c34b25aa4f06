/*
 * Drives the account screen, which lists the user's subscription packs and acts on their plan
 * buttons. When the page loads, the content is hidden while the cached pack list is read from
 * AppSetting and then refreshed from the server by CheckUpdate. A successful refresh replaces
 * MyPacks, stamps a last-updated text and saves the list back to AppSetting, so the next visit
 * starts from it. ButtonAction_Command either opens a web view or, for an unsubscribe button, asks
 * for confirmation and calls the subscription-status API before refreshing again. Screen analytics
 * are opened and closed with ScreenId "USER_ACCOUNT", and leaving the page calls Distroy.
 */
using DataBaseManager;
using DataBaseManager.HelperClass;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.ApplicationModel.Resources;
using JalleVik.Utility;
using JalleVik.Api;
using JalleVik.Api.DataClass;
using Windows.UI.Core;
using JalleVik.ViewModel;
using JalleVik.Controls;

namespace JalleVik.ViewModel
{
    public class MyAccount : IviewModel
    {
        /// <summary>
        /// Bound visibility of the main content; it is Collapsed while packs are being fetched and
        /// set back to Visible afterwards.
        /// </summary>
        public Visibility ContentVisibility
        {
            get
            {
                return contentVisibility;
            }
            set
            {
                contentVisibility = value;
                RaisePropertyChanged("ContentVisibility");
            }
        }

        /// <summary>
        /// Pack list shown on the screen; it is set from the AppSetting cache first and then
        /// replaced by a successful server response.
        /// </summary>
        public SubscriptionDataPackList MyPacks
        {
            get
            {
                return myPacks;
            }
            set
            {
                myPacks = value;
                RaisePropertyChanged("MyPacks");
            }
        }
        Visibility contentVisibility;
        SubscriptionDataPackList myPacks;

        /// <summary>
        /// Resets only when the navigation helper allows it: the packs are dropped and content is
        /// made visible so the next load starts clean. Nothing happens in design mode.
        /// </summary>
        public override void ClearCache()
        {
            if (isInDesignMode)
                return;

            if (navigationHelper.CanClearCache)
            {
                MyPacks = null;
                ContentVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Hooks the page lifecycle after Initialize has set up navigationHelper, which both
        /// handlers depend on.
        /// </summary>
        public override void Init(Page page)
        {
            Initialize(page);
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }

        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            AppSetting.ScreenId = "USER_ACCOUNT";
            AnalyticHelper.SetScreenClosed();
            // Runs after the screen-closed analytic so that it is recorded before Distroy runs.
            Distroy();
        }

        async void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            if (AppSetting.SubscriptionData != null)
            {
                // Any status other than "SUBSCRIBED_GRACE_EXCEEDED" hides the subscription element
                // on the main frame's view model. This assumes the window's frame currently hosts
                // a mainFrame page.
                if (AppSetting.SubscriptionData.Status != "SUBSCRIBED_GRACE_EXCEEDED")
                {
                    ((((Frame)Window.Current.Content).Content) as JalleVik.Views.mainFrame)._viewModel.SuscriptionVisibility = Windows.UI.Xaml.Visibility.Collapsed;
                }
            }

            AppSetting.ScreenId = "USER_ACCOUNT";
            AnalyticHelper.SetScreenOpen();
            // Content stays hidden across both awaits, so the cached list and then the refreshed
            // list are set before anything is shown.
            ContentVisibility = Visibility.Collapsed;
            MyPacks = await AppSetting.GetSubscriptionDataPackList();
            // If the refresh fails, MyPacks keeps the cached list read on the line above.
            await CheckUpdate();
            ContentVisibility = Visibility.Visible;
        }

        RelayCommand enterPromoCode_Command;

        /// <summary>
        /// Created lazily on the first get, so the same instance is reused; the setter can replace
        /// it.
        /// </summary>
        public RelayCommand EnterPromoCode_Command
        {
            get
            {
                if (enterPromoCode_Command == null)
                {
                    enterPromoCode_Command = new RelayCommand((obj) =>
                        {
                            navigationHelper.GotoMyAccountPromoCode();
                        });
                }
                return enterPromoCode_Command;
            }
            set
            {
                enterPromoCode_Command = value;
            }
        }

        /// <summary>
        /// Fetches the packs with the stored token, uid and language. Only a successful response is
        /// applied; on failure nothing changes.
        /// </summary>
        private async Task CheckUpdate()
        {
            SubscriptionDataPackList result = await new JalleVik.Api.MethodClass.UserContent().getPacks(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, AppSetting.UserLanguage, new System.Threading.CancellationTokenSource());
            if (result.ResponseStatus)
            {
                // The "@" in the resource text is replaced by the current local time. For example,
                // a resource string "Updated @" becomes "Updated " followed by
                // DateTime.Now.ToString().
                result.LastUpdated = ResourceLoader.GetForCurrentView("Resources").GetString("LastupdatedString").Replace("@", DateTime.Now.ToString());
                MyPacks = result;
                // Persisting here means the next navigationHelper_LoadState starts from this list.
                await AppSetting.SaveSubscriptionDataPackList(result);
            }
        }

        RelayCommand buttonAction_Command;

        /// <summary>
        /// Takes the bound ChangePlan as its parameter. If the parameter is not a ChangePlan,
        /// BindContent is null, and the exception this causes is caught by the empty catch, so the
        /// command does nothing.
        /// </summary>
        public RelayCommand ButtonAction_Command
        {
            get
            {
                if (buttonAction_Command == null)
                {
                    buttonAction_Command = new RelayCommand(async (obj) =>
                        {
                            ChangePlan BindContent = (obj as ChangePlan);
                            try
                            {
                                // The confirmation flow runs only when OpenPopUp is set and
                                // ButtonText is exactly "Unsubscribe". Every other button opens
                                // the web view tagged "SUBSCRIPTION".
                                if (BindContent.OpenPopUp && BindContent.ButtonText == "Unsubscribe")//unsubscribed
                                {
                                    string res = (await new CustomDialogs().GenericDialog(ResourceLoader.GetForCurrentView("Resources").GetString("UnscubscribeTitle"), BindContent.Line1 + " " + BindContent.Line2, ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"), ResourceLoader.GetForCurrentView("Resources").GetString("UnscubscribeTitle"))).ToString();
                                    // Only result "1" acts. Result "0" leaves the screen
                                    // unchanged.
                                    switch (res)
                                    {
                                        case "1":
                                            if(BindContent.OpenWebView)
                                            {
                                               navigationHelper.GotoWebView(new PrameterHelperWebView { URL = BindContent.Url, Tag = "Unsubcribe", Title = BindContent.ButtonText });
                                            }
                                            else
                                            {
                                                // BindContent.Url is passed to the status API here,
                                                // not opened as a page.
                                                SubscriptionStatusData subscriptionStatus = await new JalleVik.Api.MethodClass.Account().getSubscriptionStatus(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, BindContent.Url, new System.Threading.CancellationTokenSource());
                                               if (subscriptionStatus.ResponseStatus)
                                               {
                                                   res = (await new CustomDialogs().GenericDialog(ResourceLoader.GetForCurrentView("Resources").GetString("SuccessTitle"), subscriptionStatus.resultLine1 + " " + subscriptionStatus.resultLine2, ResourceLoader.GetForCurrentView("Resources").GetString("CancelTitle"), ResourceLoader.GetForCurrentView("Resources").GetString("OkTilte"))).ToString();
                                               
                                                   // Both dialog results do the same thing: hide the
                                                   // content, refresh the packs and show the content
                                                   // again.
                                                   switch (res)
                                                   {
                                                       case "1":
                                                           ContentVisibility = Visibility.Collapsed;
                                                           await CheckUpdate();
                                                           
                                                           ContentVisibility = Visibility.Visible;
                                                           break;
                                                       case "0":
                                                           ContentVisibility = Visibility.Collapsed;
                                                           await CheckUpdate();
                                                           ContentVisibility = Visibility.Visible;
                                                           break;
                                                   }
                                               }
                                               else
                                               {
                                                   // The error text selects the message: one containing
                                                   // "server error" gets the internal-server-error
                                                   // text, and any other failure, including an empty
                                                   // error, gets the no-internet text.
                                                   if (!string.IsNullOrEmpty(subscriptionStatus.Error) && subscriptionStatus.Error.Contains("server error"))
                                                   {
                                                       AlertPop popup = new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("InternalServerError"), AlertType.Info);
                                                   }
                                                   else
                                                   {
                                                       AlertPop popup = new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("no_internet_msg"), AlertType.Info);
                                                   }
                                               }
                                            }
                                            break;
                                        case "0":
                                           
                                            break;
                                    }

                                }
                                else
                                {
                                    navigationHelper.GotoWebView(new PrameterHelperWebView { URL = BindContent.Url, Tag = "SUBSCRIPTION", Title = BindContent.ButtonText });
                                }
                            }
                            catch (Exception ex)
                            { }
                        });
                }
                return buttonAction_Command;
            }
            set
            {
                buttonAction_Command = value;
            }
        }
    }
}
