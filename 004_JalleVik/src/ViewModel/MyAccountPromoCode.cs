/*
 * Drives the promo-code screen. Analytics for opening and closing the screen are recorded under
 * ScreenId "PROMO_CODE". ContinueButton_Command checks that the entered code is exactly six
 * characters, posts it with the user's token, uid and language, and shows Isloading while the
 * request runs. It then shows the server's message and navigates back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using JalleVik.Api.DataClass;
using JalleVik.Controls;
using JalleVik.Utility;
using JalleVik.Api;
using DataBaseManager;
using DataBaseManager.HelperClass;

namespace JalleVik.ViewModel
{
    public class MyAccountPromoCode : IviewModel
    {
        /// <summary>
        /// Bound loading indicator; it starts Collapsed and is Visible only while postPromocode is
        /// awaited.
        /// </summary>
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

        public string PromoCode
        {
            get
            {
                return promoCode;
            }
            set
            {
                promoCode = value;
                RaisePropertyChanged("PromoCode");
            }
        }

        public Dictionary<string, string> popupcontent = new Dictionary<string, string>();
        Visibility _isloading = Visibility.Collapsed;
        string promoCode;

        /// <summary>
        /// Holds no cached data, so there is nothing to clear.
        /// </summary>
        public override void ClearCache()
        {

        }

        public override void Init(Page page)
        {
            Initialize(page);
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }

        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            AppSetting.ScreenId = "PROMO_CODE";
            AnalyticHelper.SetScreenClosed();
        }

        void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            AppSetting.ScreenId = "PROMO_CODE";
            AnalyticHelper.SetScreenOpen();
        }

        RelayCommand continueButton_Command;

        /// <summary>
        /// Created lazily on the first get and reused afterwards; the setter can replace it.
        /// </summary>
        public RelayCommand ContinueButton_Command
        {
            get
            {
                if (continueButton_Command == null)
                {
                    continueButton_Command = new RelayCommand(async (obj) =>
                        {
                            // Only a non-null code of exactly six characters is sent. For example,
                            // "ABC12" (five characters) or a null code shows the ValidPromocodeMsg
                            // dialog and makes no request.
                            if (this.PromoCode != null && this.PromoCode.Length == 6)
                            {
                                Isloading = Visibility.Visible;
                                PromocodeData Data = await new JalleVik.Api.MethodClass.UserContent().postPromocode(AppSetting.UserLanguage, AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, PromoCode, new System.Threading.CancellationTokenSource());
                                Isloading = Visibility.Collapsed;
                                // Both branches show the returned Message and Title and then go
                                // back. Only the branch for failure or no account redirect clears
                                // the entered code first.
                                if (Data.ResponseStatus && Data.GotoAccountScreen)
                                {//handle if user want to go in account after dialog close
                                    await new CustomDialogs().InfoDialog(Data.Message, Data.Title);
                                    // Navigation waits until the info dialog has been closed.
                                    navigationHelper.GoBack();
                                }
                                else
                                {
                                    this.PromoCode = null;
                                    await new CustomDialogs().InfoDialog(Data.Message, Data.Title);
                                    navigationHelper.GoBack();
                                }
                            }
                            else
                            {
                                await new CustomDialogs().InfoDialog(ResourceLoader.GetForCurrentView("Resources").GetString("ValidPromocodeMsg"), ResourceLoader.GetForCurrentView("Resources").GetString("PromoCodeTitle"));
                            }

                        });
                }
                return continueButton_Command;
            }
            set
            {
                continueButton_Command = value;
            }
        }
    }
}
