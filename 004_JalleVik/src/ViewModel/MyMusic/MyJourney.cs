/*
 * Backs a page that lists the user's journey and plays a chosen song. Init stores the page and
 * hooks the navigation helper's load and save events. Loading sets the screen id, records the
 * screen as opened, and calls loaddata, which fetches the journey only when none is held and sets
 * the loading, empty-state and content visibility flags. Selecting an item looks the song up on
 * the page dispatcher and plays it when the lookup succeeds. ClearCache resets this state when the
 * helper allows it, so the next load fetches again.
 */
using System.Collections.Generic;
using JalleVik.Utility;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using JalleVik.Api.MethodClass;
using System.Threading;
using JalleVik.Api;
using JalleVik.Api.DataClass;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using DataBaseManager.HelperClass;

namespace JalleVik.ViewModel.MyMusic
{
    public class MyJourney : IviewModel
    {
        /// <summary>
        /// Set by Init, and SelectedValue uses its Dispatcher, so Init has to run before a non-null
        /// selection is made.
        /// </summary>
        public Page _page;
        #region property and setter
        private SingleItemData selectedValue;
        public SingleItemData SelectedValue
        {
            get { return selectedValue; }
            set
            {
                selectedValue = value;
                if (value != null)
                {
                    // The dispatched work is not awaited, so the setter raises its events before
                    // the song lookup finishes. The delegate reads the field selectedValue rather
                    // than the value passed in.
                    _page.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async delegate
                    {
                        var response = await new ContentHelper().getSong(selectedValue.Item.Id);
                        if (response != null && !response.hasError)
                        {
                            navigationHelper.PlaySong(selectedValue.Item.Id);
                        }
                    });
                }
                // Raised for every assignment, including null from ClearCache, so the view can
                // drop its list selection after each pick.
                RaisePageEvent(new KeyValuePair<string, object>("CLEAR-SELECTED-INDEX", null));
                RaisePropertyChanged("SelectedValue");
            }
        }

        private bool isDataAvailable = true;
        public bool IsDataAvailable
        {
            get { return isDataAvailable; }
            set { isDataAvailable = value; RaisePropertyChanged("IsDataAvailable"); }
        }

        private string headerImage;
        public string HeaderImage
        {
            get { return headerImage; }
            set { headerImage = value; RaisePropertyChanged("HeaderImage"); }
        }

        private Visibility contentVisibility = Visibility.Collapsed;
        public Visibility ContentVisibility
        {
            get { return contentVisibility; }
            set { contentVisibility = value; RaisePropertyChanged("ContentVisibility"); }
        }

        private Visibility _isloading = Visibility.Collapsed;
        public Visibility Isloading
        {
            get { return _isloading; }
            set
            {
                _isloading = value;
                RaisePropertyChanged("Isloading");
            }
        }

        private JalleVik.Api.DataClass.MyJourney items;
        public JalleVik.Api.DataClass.MyJourney Items
        {
            get { return items; }
            set { items = value; RaisePropertyChanged("Items"); }
        }

        #endregion
        #region command
        private RelayCommand retryButton_Command;
        public RelayCommand RetryButton_Command
        {
            get
            {
                // Created once on first read. Retrying calls loaddata, which refetches only while
                // Items is null or empty.
                if (retryButton_Command == null)
                {
                    retryButton_Command = new RelayCommand((obj) =>
                    {
                        loaddata();
                    });
                }
                return retryButton_Command;
            }
            set { retryButton_Command = value; }
        }

        public override void ClearCache()
        {
            if(isInDesignMode)
            {
                return;
            }
            // Nothing is reset in design mode or when the helper disallows clearing. Setting Items
            // to null lets the next loaddata fetch again. Setting SelectedValue to null starts no
            // lookup but still raises the clear event.
            if (navigationHelper.CanClearCache)
            {
                Items = null;
                Isloading = Visibility.Collapsed;
                SelectedValue = null;
                IsDataAvailable = true;
            }
        }

        private RelayCommand homePageButton;
        public RelayCommand HomePageButton
        {
            get
            {
                if (homePageButton == null)
                {
                    homePageButton = new RelayCommand((obj) =>
                    {
                        navigationHelper.GoDashBoard(false);
                    });
                }
                return homePageButton;
            }
            set { homePageButton = value; }
        }
        #endregion

        public override void Init(Page page)
        {
            Initialize(page);
            _page = page;
            // Required caching keeps this page instance between visits, so its view model state
            // survives navigation; loaddata relies on this to skip a second fetch.
            _page.NavigationCacheMode = NavigationCacheMode.Required;
            navigationHelper.LoadState += (sender, e) => navigationHelper_LoadState(sender, e);
            navigationHelper.SaveState += (sender, e) => navigationHelper_SaveState(sender, e);
        }

        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
          
            // Sets the same screen id as on loading, then records the close and calls Distroy.
            AppSetting.ScreenId = "USER_JOURNEY";
            AnalyticHelper.SetScreenClosed();
            Distroy();
        }

        void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
           
            AppSetting.ScreenId = "USER_JOURNEY";
            AnalyticHelper.SetScreenOpen();
            loaddata();
        }

        #region Action Handlers

        public async void loaddata()
        {
            // Fetches only when Items is null or has no entries. For example, Count 3 returns at
            // once, while Count 0 fetches again.
            if (!(Items != null && Items.Count > 0))
            {
                Isloading = Visibility.Visible;
                var response = await new UserContent().getJourney(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, AppSetting.UserLanguage, 50, 0, 0, new CancellationTokenSource());
                Items = response;
                // On a success status, the content flag is collapsed. An empty result turns
                // IsDataAvailable off and shows the response's LargeImage, while entries turn it
                // on and blank the header image. On a failed status, ContentVisibility is shown
                // instead. Both branches then hide the loading indicator.
                if (Items.ResponseStatus)
                {
                    ContentVisibility = Visibility.Collapsed;
                    if (items.Count == 0)
                    {
                        IsDataAvailable = false;
                        HeaderImage = items.LargeImage;
                    }
                    else
                    {
                        IsDataAvailable = true;
                        HeaderImage = "";
                    }

                }
                else
                {
                    ContentVisibility = Visibility.Visible;
                }
                Isloading = Visibility.Collapsed;
            }
       
        }

        #endregion
      
    }
}
