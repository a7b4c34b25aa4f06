/*
 * Backs an album listing page. When the page loads, it reads the navigation parameter, sets the
 * header image and title, and builds a collection that fetches items 50 at a time. That
 * collection's callbacks are sent to the page dispatcher, where they update the total, the
 * availability flags, the empty-state message and the loading indicator. Picking an item opens its
 * song list with the source label "ALBUM". The RetryOrHome command either rebuilds the list or
 * goes to the dashboard, depending on the button parameter set by the empty-state branch.
 */
using DataBaseManager.HelperClass;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Navigation;
using JalleVik.Api;
using JalleVik.Api.DataClass;
using JalleVik.Utility;
using Windows.UI.Xaml.Controls;
using Windows.ApplicationModel.Resources;

namespace JalleVik.ViewModel
{
    public class AlbumList : IviewModel
    {
        Dictionary<string, object> paramter = new Dictionary<string, object>();
        public Page _page;
        string imageUrl;
        Visibility _isloading = Visibility.Collapsed;
        string title;
        RelayCommand selectMusic_Command;
        ItemData selectedItem;
        /// <summary>
        /// Filled page by page through ViewAllAlbumByFilterSource. It is replaced whole by loaddata
        /// and set to null by LoadState and ClearCache, so views must handle a null list.
        /// </summary>
        IncrementalLoadingCollection<ViewAllAlbumByFilterSource, ItemData> itemList;
        bool songsAvailable;
        PrameterHelperGoAlbumList param;
        int totalSongs;
        public string ImageUrl
        {
            get { return imageUrl; }
            set { imageUrl = value; RaisePropertyChanged("ImageUrl"); }
        }

        public Visibility Isloading
        {
            get { return _isloading; }
            set { _isloading = value; RaisePropertyChanged("Isloading"); }
        }

        public string Title
        {
            get { return title; }
            set { title = value; RaisePropertyChanged("Title"); }
        }
        /// <summary>
        /// Built lazily on the first get and reused afterwards. A null option is ignored; otherwise
        /// the option is treated as ItemData and sent to the song list labelled "ALBUM".
        /// </summary>
        public RelayCommand SelectMusic_Command
        {
            get
            {
                return selectMusic_Command ?? (selectMusic_Command = new RelayCommand((option) =>
                {
                    if (option != null)
                    {
                        var itemData = option as ItemData;

                        navigationHelper.GoSongList(itemData.Id, itemData.Type, itemData.Title, "ALBUM");
                        SelectedItem = null;
                    }
                }));
            }
            set { selectMusic_Command = value; }
        }
        /// <summary>
        /// A non-null selection navigates and then resets the backing field to null, so the getter
        /// returns null after any set. The page event and the property change then tell the view to
        /// drop its highlighted selection.
        /// </summary>
        public ItemData SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                if (selectedItem != null)
                {
                    navigationHelper.GoSongList(selectedItem.Id, selectedItem.Type, selectedItem.Title, "ALBUM");
                    selectedItem = null;

                }
                RaisePageEvent(new KeyValuePair<string, object>("CLEAR-SELECTED-INDEX", null));
                RaisePropertyChanged("SelectedItem");
            }
        }
        public IncrementalLoadingCollection<ViewAllAlbumByFilterSource, ItemData> ItemList
        {
            get { return itemList; }
            set { itemList = value; RaisePropertyChanged("ItemList"); }
        }

        public bool SongsAvailable
        {
            get { return songsAvailable; }
            set { songsAvailable = value; RaisePropertyChanged("SongsAvailable"); }
        }
        public PrameterHelperGoAlbumList Param
        {
            get { return param; }
            set { param = value; RaisePropertyChanged("Param"); }
        }

        public int TotalSongs
        {
            get { return totalSongs; }
            set { totalSongs = value; RaisePropertyChanged("TotalSongs"); }
        }

        /// <summary>
        /// NavigationCacheMode.Required keeps this page instance alive between navigations. This is
        /// why LoadState resets ItemList itself instead of relying on a fresh view model.
        /// </summary>
        public override void Init(Page page)
        {
            Initialize(page);
            _page = page;
            _page.NavigationCacheMode = NavigationCacheMode.Required;
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;

        }
        /// <summary>
        /// Runs when the page is left: it marks the screen as "ALBUM", logs the screen-close event,
        /// and then calls Distroy.
        /// </summary>
        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            AppSetting.ScreenId = "ALBUM";
            AnalyticHelper.SetScreenClosed();
            Distroy();
        }

        /// <summary>
        /// Runs each time the page is navigated to. The navigation parameter must be a
        /// PrameterHelperGoAlbumList, or the cast throws.
        /// </summary>
        void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            AppSetting.ScreenId = "ALBUM";
            AnalyticHelper.SetScreenOpen();
            // ItemList is cleared here, so the null check below always passes and loaddata runs on
            // every load, even though the page is cached.
            ItemList = null;
            Param = (PrameterHelperGoAlbumList)e.NavigationParameter;
            // A null or empty Image falls back to the bundled default icon. Param and param refer
            // to the same field.
            ImageUrl = String.IsNullOrEmpty(Param.Image) ? "ms-appx:///Assets/Icons/DefaultImage.png" : param.Image;
            Title = Param.Title;
            if (ItemList == null || ItemList.Count == 0)
            {
                loaddata();
            }
        }

        /// <summary>
        /// Starts true. Only the bsb_artists branch of loaddata can set it false, and ClearCache
        /// restores it to true.
        /// </summary>
        bool isDataAvailable = true;
        public bool IsDataAvailable
        {
            get { return isDataAvailable; }
            set { isDataAvailable = value; RaisePropertyChanged("IsDataAvailable"); }
        }
        /// <summary>
        /// Picks one of three ways to build the collection from Param.Type, all with a page size of
        /// 50. "bsb_moods" and "bsb_artists" pass a null id, and any other type passes Param.Id.
        /// The first callback receives response data and the second receives a loading flag. Both
        /// are marshalled onto the page dispatcher because they set bound properties. If building
        /// the collection throws, the exception is caught and ItemList keeps its earlier value.
        /// </summary>
        public void loaddata()
        {
            try
            {
                if (Param.Type == "bsb_moods")
                {
                    ItemList = new IncrementalLoadingCollection<ViewAllAlbumByFilterSource, ItemData>(Token, null, 50, Param.Type, null, async (s, d) => await _page.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        var itemData = d as ItemData;
                        if (itemData != null)
                        {
                            // Keeps the last positive total, so a response with Total 0 does not
                            // reset it. Example: Total 120 sets TotalSongs to 120, a later Total 0
                            // leaves it at 120, and SongsAvailable stays false.
                            TotalSongs = itemData.Total > 0 ? itemData.Total : TotalSongs;
                        }
                        // Recomputed even when d is not ItemData. SongsAvailable is true exactly
                        // when TotalSongs is still 0.
                        if (TotalSongs == 0)
                        {
                            SongsAvailable = true;
                        }
                        else
                        {
                            SongsAvailable = false;
                        }
                    }), async (o, i) => await _page.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => Isloading = i ? Visibility.Visible : Visibility.Collapsed));
                }
                else if (Param.Type == "bsb_artists")
                {
                    // The artists branch leaves TotalSongs and SongsAvailable alone and drives
                    // IsDataAvailable and the empty-state fields instead. Any positive Total marks
                    // data as available whatever the ResponseStatus.
                    ItemList = new IncrementalLoadingCollection<ViewAllAlbumByFilterSource, ItemData>(Token, null, 50, Param.Type, null, async (s, d) => await _page.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        var itemData = d as ItemData;
                        if (itemData != null)
                        {
                            if (itemData.ResponseStatus)
                            {
                                if (itemData.Total > 0)
                                {
                                    IsDataAvailable = true;
                                }
                                else
                                {
                                    // A successful response with zero items shows the no-content
                                    // image and network message. It sets the button to "Retry",
                                    // which RetryOrHome maps back to loaddata.
                                    IsDataAvailable = false;

                                    ImgSource = ResourceLoader.GetForCurrentView("Resources").GetString("NoContentImageString");
                                    TextContent = ResourceLoader.GetForCurrentView("Resources").GetString("NetworkMsgString");
                                    BtnParameter = "Retry";
                                    BtnContent = "Retry";
                                }

                            }
                            else
                            {
                                if (itemData.Total > 0)
                                {
                                    IsDataAvailable = true;
                                }
                                else
                                {
                                    // A failed response with zero items shows the error face and
                                    // "oops" text. It sets the button to "Explore", which
                                    // RetryOrHome maps to the dashboard.
                                    IsDataAvailable = false;
                                    ImgSource = ResourceLoader.GetForCurrentView("Resources").GetString("ErrorFaceString");
                                    TextContent = ResourceLoader.GetForCurrentView("Resources").GetString("OopsContentString");
                                    BtnParameter = "Explore";
                                    BtnContent = "Explore";
                                }
                            }
                        }
                    }), async (o, i) => await _page.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => Isloading = i ? Visibility.Visible : Visibility.Collapsed));
                }
                else
                {
                    // Same handling as the moods branch, but it passes Param.Id so the source can
                    // filter by that id.
                    ItemList = new IncrementalLoadingCollection<ViewAllAlbumByFilterSource, ItemData>
                     (Token, null, 50, Param.Type, Param.Id, async (s, d) => await _page.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                    {
                        var itemData = d as ItemData;
                        if (itemData != null)
                        {
                            TotalSongs = itemData.Total > 0 ? itemData.Total : TotalSongs;
                        }
                        if (TotalSongs == 0)
                        {
                            SongsAvailable = true;
                        }
                        else
                        {
                            SongsAvailable = false;
                        }
                    }), async (o, i) => await _page.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => Isloading = i ? Visibility.Visible : Visibility.Collapsed));
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Does nothing in design mode or when the navigation helper does not allow clearing.
        /// Otherwise it puts the list and flags back to their starting values.
        /// </summary>
        public override void ClearCache()
        {
            if (isInDesignMode) return;
            if (navigationHelper.CanClearCache)
            {
                ItemList = null;
                SongsAvailable = false;
                TotalSongs = 0;
                IsDataAvailable = true;
            }
        }

        RelayCommand retryOrHome;
        public RelayCommand RetryOrHome
        {
            get
            {
                // The parameter's string value must match BtnParameter exactly. "Retry" rebuilds
                // the collection from the current Param, "Explore" opens the dashboard, and any
                // other value does nothing.
                return retryOrHome ?? (retryOrHome = new RelayCommand(async (obj) =>
                {
                    switch (obj.ToString())
                    {
                        case "Explore":
                            navigationHelper.GoDashBoard(false);
                            break;
                        case "Retry":
                            loaddata();
                            break;
                    }
                }));
            }
            set { retryOrHome = value; }
        }
        /// <summary>
        /// Set only by the bsb_artists branch, using strings from the "Resources" resource map.
        /// </summary>
        string imgSource, textContent, btnContent;
        public string ImgSource
        {
            get { return imgSource; }
            set { imgSource = value; RaisePropertyChanged("ImgSource"); }

        }

        public string TextContent
        {
            get { return textContent; }
            set { textContent = value; RaisePropertyChanged("TextContent"); }
        }

        public string BtnContent
        {
            get { return btnContent; }
            set { btnContent = value; RaisePropertyChanged("BtnContent"); }
        }
        string btnParameter;
        /// <summary>
        /// Sent back to RetryOrHome as its command parameter, so only "Retry" and "Explore" trigger
        /// an action.
        /// </summary>
        public string BtnParameter
        {
            get { return btnParameter; }
            set { btnParameter = value; RaisePropertyChanged("BtnParameter"); }
        }

    }
}
