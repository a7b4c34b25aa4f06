/*
 * Backs a search-results page that lists albums matching a query and loads them page by page. When
 * the page's state loads, the ItemData passed as the navigation parameter supplies the query,
 * type, subtype and id. loaddata turns these into a parameter dictionary and an
 * IncrementalLoadingCollection, whose nested source fetches each page through the Search API. The
 * collection's two callbacks run on the page's dispatcher and update the total count, the loading
 * indicator and the empty or error panel. Picking an item opens its song list, RetryOrHome reloads
 * or returns to the dashboard, and ClearCache resets state so the next load starts fresh.
 */
using DataBaseManager.HelperClass;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using JalleVik.Utility;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using System.Threading;
using Windows.ApplicationModel.Resources;
using Windows.Phone.UI.Input;
using Windows.UI.Core;

namespace JalleVik.ViewModel
{
    public class SearchAlbumList : IviewModel
    {
       
        /// <summary>
        /// Query parameters passed to the collection and then to each GetPagedItems call; loaddata
        /// replaces the dictionary on every new load.
        /// </summary>
        private Dictionary<string, object> paramter = new Dictionary<string, object>();
        private ItemData selectedItem;
        private Visibility _isloading = Visibility.Collapsed;
        private bool isDataAvailable = true;
        /// <summary>
        /// Set in Init. The collection callbacks use its Dispatcher, so Init must run before
        /// loaddata.
        /// </summary>
        public Page _page;
        private bool songsAvailable;
        /// <summary>
        /// Created lazily by the RetryOrHome getter.
        /// </summary>
        private RelayCommand retryOrHome;
        public ItemData SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                selectedItem = value;
                // Navigation and analytics run only for a real item, so assigning null merely
                // clears the selection.
                if (value != null)
                {
                    navigationHelper.GoSongList(selectedItem.Id, selectedItem.Type, selectedItem.Title, "ALBUM");
                    // The search query is recovered from Title, for example "Albums - 'rock'"
                    // splits on the apostrophe into "Albums - " and "rock", and index 1 gives
                    // "rock".
                    AnalyticHelper.SetSearchItemClicked("SEARCH_RESULT", value.Type, Title.Split(new string[] { "'" }, StringSplitOptions.RemoveEmptyEntries)[1], value.Id);
                }

                // Raised on every assignment, null included, after any navigation has been
                // requested.
                this.RaisePageEvent(new KeyValuePair<string, object>("CLEAR-SELECTED-INDEX", null));
                RaisePropertyChanged("SelectedItem");
            }
        }
        public Visibility Isloading
        {
            get { return _isloading; }
            set
            {
                _isloading = value;
                RaisePropertyChanged("Isloading");
            }
        }
        public bool SongsAvailable
        {
            get
            {
                return songsAvailable;
            }
            set
            {
                songsAvailable = value;
                RaisePropertyChanged("SongsAvailable");
            }
        }
        public RelayCommand RetryOrHome
        {
            get
            {
                if (retryOrHome == null)
                {
                    // The command parameter chooses the action: "Explore" goes to the dashboard
                    // and "Retry" calls loaddata. Any other value does nothing. These strings
                    // match the BtnParameter values set by the data callback.
                    retryOrHome = new RelayCommand(async obj =>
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
                    });
                }
                return retryOrHome;
            }
            set
            {
                retryOrHome = value;

            }
        }
        public bool IsDataAvailable
        {
            get { return isDataAvailable; }
            set
            {
                isDataAvailable = value;
                RaisePropertyChanged("IsDataAvailable");
            }
        }
        private string imgSource;
        public string ImgSource
        {
            get { return imgSource; }
            set
            {
                imgSource = value;
                RaisePropertyChanged("ImgSource");
            }
        }
        private string textContent;
        public string TextContent
        {
            get { return textContent; }
            set
            {
                textContent = value;
                RaisePropertyChanged("TextContent");
            }
        }
        private string btnContent;
        public string BtnContent
        {
            get { return btnContent; }
            set
            {
                btnContent = value;
                RaisePropertyChanged("BtnContent");
            }
        }
        private string btnParameter;
        public string BtnParameter
        {
            get { return btnParameter; }
            set
            {
                btnParameter = value;
                RaisePropertyChanged("BtnParameter");
            }
        }

        private ItemData param;
        public ItemData Param
        {
            get { return param; }
            set
            {
                param = value;
                RaisePropertyChanged("Param");
            }
        }
        private string title;
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                RaisePropertyChanged("Title");
            }
        }

        private int totalSongs;
        public int TotalSongs
        {
            get { return totalSongs; }
            set
            {
                totalSongs = value;
                RaisePropertyChanged("TotalSongs");
            }
        }
        private IncrementalLoadingCollection<SaerchAllAlbumByFilterSource, ItemData> itemList;
        public IncrementalLoadingCollection<SaerchAllAlbumByFilterSource, ItemData> ItemList
        {
            get { return itemList; }
            set
            {
                itemList = value;
                RaisePropertyChanged("ItemList");
            }
        }
        /// <summary>
        /// Initialize comes first, then the page is stored and the state handlers are attached.
        /// </summary>
        public override void Init(Page page)
        {
            Initialize(page);
            _page = page;
            // With caching enabled the page and this view model survive back navigation, which is
            // why LoadState checks for an existing list before loading.
            _page.NavigationCacheMode = NavigationCacheMode.Enabled;
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }
        /// <summary>
        /// Records the screen as closed for analytics and hands teardown to Distroy when the page
        /// saves its state.
        /// </summary>
        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            DataBaseManager.HelperClass.AppSetting.ScreenId = "SEARCH_RESULT";
            AnalyticHelper.SetScreenClosed();
            Distroy();
        }

        void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            DataBaseManager.HelperClass.AppSetting.ScreenId = "SEARCH_RESULT";
            AnalyticHelper.SetScreenOpen();
            // A parameter of any other type leaves Param null. Param.Type then throws inside
            // loaddata, the empty catch swallows it, and no list is built.
            this.Param = e.NavigationParameter as ItemData;
            
            // Returning to a cached page that already shows results skips the reload.
            if (ItemList == null || ItemList.Count == 0)
            {
                loaddata();
            }
        }

        public  void loaddata()
        {
            try
            {
                // A collection is built only when none exists or the last one stayed empty, so
                // calling this again keeps a loaded list while Retry after an empty result loads
                // anew. ClearCache sets ItemList to null, which lets the next load start a new query.
                if (ItemList == null || ItemList.Count == 0)
                {
                    // Only "Query" is read back by GetPagedItems. It is taken from ContentLang.
                    paramter = new Dictionary<string, object>();
                    paramter.Add("Type", Param.Type);
                    paramter.Add("Query", Param.ContentLang);
                    // For example, a Title of "Albums" and a query of "rock" give "Albums -
                    // 'rock'". The SelectedItem setter later parses this back.
                    Title = Param.Title + " - '" + paramter["Query"].ToString() + "'";
                  
                        // Requests 50 items per page and passes the subtype and the lowercased id.
                        // The first lambda receives each fetch result and the second receives
                        // loading on or off.
                        ItemList = new IncrementalLoadingCollection<SaerchAllAlbumByFilterSource, ItemData>(Token, paramter, 50, Param.Subtype, Param.Id.ToLower(), async (s, d) =>
                        {
                            // These updates change bound properties, so they are marshalled onto
                            // the UI thread.
                            await _page.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                            {
                                ItemData Data = d as ItemData;
                                if (Data != null)
                                {
                                    // A response with no positive total keeps the earlier count.
                                    // If page one reported 120 and a later page reports 0,
                                    // TotalSongs stays 120 and the empty panel is not shown.
                                    TotalSongs = Data.Total > 0 ? Data.Total : TotalSongs;
                                    // A successful response with nothing to show offers Retry. A
                                    // failed response with nothing to show offers Explore. In both
                                    // cases any positive total shows the list.
                                    if (Data.ResponseStatus)
                                    {
                                        if (TotalSongs > 0)
                                        {
                                            IsDataAvailable = true;
                                        }
                                        else
                                        {
                                            IsDataAvailable = false;
                                            ImgSource = ResourceLoader.GetForCurrentView("Resources").GetString("NoContentImageString");
                                            TextContent = ResourceLoader.GetForCurrentView("Resources").GetString("NetworkMsgString");
                                            BtnParameter = "Retry";
                                            BtnContent = "Retry";
                                        }
                                    }
                                    else
                                    {
                                        if (TotalSongs > 0)
                                        {
                                            IsDataAvailable = true;
                                        }
                                        else
                                        {
                                            IsDataAvailable = false;
                                            ImgSource = ResourceLoader.GetForCurrentView("Resources").GetString("ErrorFaceString");
                                            TextContent = ResourceLoader.GetForCurrentView("Resources").GetString("OopsContentString");
                                            BtnParameter = "Explore";
                                            BtnContent = "Explore";
                                        }
                                    }
                                }
                            });
                        },
                         async (o, i) =>
                         {
                             // The flag from the collection shows the indicator while a page is
                             // loading and hides it afterwards.
                             await _page.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                             {
                                 if (i)
                                 {
                                     Isloading = Visibility.Visible;
                                 }
                                 else
                                 {
                                     Isloading = Visibility.Collapsed;
                                 }
                             });
                         }
             );
                                   
                }
            }
            catch (Exception ex)
            { }
        }

        public override void ClearCache()
        {
            // In the designer no navigation state exists, so nothing is reset.
            if (isInDesignMode)
            {
                return;
            }
            if (navigationHelper.CanClearCache)
            {
                // A null ItemList makes the next loaddata build a new collection. title and
                // selectedItem are written directly, so no change notification, navigation or page
                // event is raised for them.
                ItemList = null;
                title = null;
                selectedItem = null;
                Isloading = Visibility.Collapsed;
                Param = null;
                SongsAvailable = false;
                TotalSongs = 0;
                IsDataAvailable = true;
            }
        }

        /// <summary>
        /// Page provider used by the collection. It keeps the last response and the last known
        /// total between calls.
        /// </summary>
        public class SaerchAllAlbumByFilterSource : IIncrementalSource<ItemData>
        {
            private List<ItemData> viewallMusic;
            private ItemData Data;
            /// <summary>
            /// Starts at 0. After each page with results it holds that response's Total and is sent
            /// with the next request.
            /// </summary>
            private int datacount;
            /// <summary>
            /// Returns the most recent response, or null before the first fetch.
            /// </summary>
            public object returnData()
            {
                return Data;
            }
            public SaerchAllAlbumByFilterSource()
            {
                viewallMusic = new List<ItemData>();
            }
            public async Task<IEnumerable<ItemData>> GetPagedItems(int pageIndex, int pageSize, string type, string id, CancellationToken token, object parameter)
            {
                // The parameter must be the dictionary built in loaddata. Any other object throws
                // an InvalidCastException here.
                var myparameter = (Dictionary<string, object>)parameter;

                // Sends the user's token, uid and language together with the query, the id, the
                // page size, the page index and the previous total. Each call gets its own
                // CancellationTokenSource.
                Data = await new JalleVik.Api.MethodClass.Search().getSearch(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, AppSetting.UserLanguage, myparameter["Query"].ToString(), id, pageSize, pageIndex, datacount, "false", "", new CancellationTokenSource());
                // Items are returned only when a response arrived without error and reports a
                // positive total. Otherwise null is returned.
                if (Data != null && !Data.hasError && Data.Total > 0)
                {
                    datacount = Data.Total;
                    return Data.Items;
                }
                return null;
            }
           
        }
    }
}
