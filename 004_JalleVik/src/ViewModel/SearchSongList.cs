/*
 * Drives a search results page. On navigation it takes an ItemData parameter, builds an
 * incrementally loaded list of songs from the search API, and exposes loading, empty and error
 * states for binding. LoadState subscribes to download events and calls loaddata only when no list
 * is held; SaveState unsubscribes and tears down, and the page stays in the navigation cache so
 * results survive going back. loaddata first looks up rented and downloaded IDs, then creates the
 * collection: pages come from the nested source, and a callback run on the UI dispatcher marks
 * downloaded songs and picks the empty or error message. Download events update progress and
 * status on items already in the list, and selecting an item plays it and logs the click.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI;
using Windows.UI.Core;


using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using JalleVik.Utility;
using DataBaseManager.HelperClass;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
namespace JalleVik.ViewModel
{
    public class SearchSongList : IviewModel
    {
      /// <summary>
      /// Kept from Init so that paging and loading callbacks can be marshalled back to the UI
      /// thread through the page's dispatcher.
      /// </summary>
      public Page _page;
        /// <summary>
        /// Request parameters handed to the collection and on to the source; loaddata fills it with
        /// Type and Query, and the source reads Query.
        /// </summary>
        Dictionary<string, object> paramter = new Dictionary<string, object>();
        private ItemData selectedItem;
        private RelayCommand retryOrHome;
        private string imgSource;
        private string textContent;

        private string btnContent;
        private string btnParameter;
        private Visibility _isloading = Visibility.Collapsed;
        private bool isDataAvailable = true;
        private bool songsAvailable;
        private ItemData param;
        private int totalSongs;
        private string title;
          /// <summary>
          /// Null until loaddata runs. A null or empty list is the signal that LoadState, loaddata
          /// and Retry use to decide whether to load.
          /// </summary>
          private IncrementalLoadingCollection<SaerchAllSongByFilterSource, ItemData> itemList;
          /// <summary>
          /// Rented item IDs for the current parameter; loaddata refreshes it, and it is replaced
          /// by the list returned when a download completes.
          /// </summary>
          private List<string> rentedItems;
        /// <summary>
        /// Paging source for the search: each call fetches one page from the search API and keeps
        /// the last response in Data.
        /// </summary>
        public class SaerchAllSongByFilterSource : IIncrementalSource<ItemData>
        {
            List<ItemData> viewallMusic;
            ItemData Data;
            /// <summary>
            /// Returns the last response stored by GetPagedItems, or null before the first fetch.
            /// </summary>
            public object returnData()
            {
                return Data;
            }
            public SaerchAllSongByFilterSource()
            {
                viewallMusic = new List<ItemData>();
            }
            /// <summary>
            /// Total from the previous response, sent with the next request; it starts at 0 and is
            /// updated only when a page comes back with results.
            /// </summary>
            int datacount = 0;
            public async Task<IEnumerable<ItemData>> GetPagedItems(int pageIndex, int pageSize, string type, string id, CancellationToken token, object parameter)
            {
                // parameter must be the dictionary built in loaddata; a missing Query key or a
                // different type throws here.
                Dictionary<string, object> data = (Dictionary<string, object>)parameter;
                // Sends the user's token, uid and language from app settings, together with the
                // query, page size, page index and the last known total.
                Data = await new JalleVik.Api.MethodClass.Search().getSearch(DataBaseManager.HelperClass.AppSetting.UserProfile.Token, DataBaseManager.HelperClass.AppSetting.UserProfile.Uid, DataBaseManager.HelperClass.AppSetting.UserLanguage, data["Query"].ToString(), id, pageSize, pageIndex, datacount, "false", "", new CancellationTokenSource());


                // A null response, an error or a total of zero all yield null rather than an empty
                // list.
                if (Data != null && Data.hasError == false && Data.Total > 0)
                {

                    datacount = Data.Total;

                    return Data.Items;
                }
                else
                {
                    return null;
                }


            }



        }

        /// <summary>
        /// Bound to the list selection; setting it acts like a click rather than holding a
        /// selection.
        /// </summary>
        public ItemData SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
              

                if (value != null)
                {
                     
                   

                    navigationHelper.PlaySong(selectedItem.Id);

                    // Title has the form set in loaddata, e.g. Songs - 'love'. Splitting on the
                    // quote with empty entries removed gives [Songs - , love], so index 1 is the
                    // query.
                    AnalyticHelper.SetSearchItemClicked("SEARCH_RESULT", value.Type, Title.Split(new string[] { "'" }, StringSplitOptions.RemoveEmptyEntries)[1], value.Id);

                    // Reset before notifying, so the view clears its selection and the same item
                    // can be chosen again.
                    selectedItem = null;
                }
                RaisePropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Handles download manager events while the page is loaded; it is added in LoadState and
        /// removed in SaveState.
        /// </summary>
        async void Current_DownloadAction(object sender, KeyValuePair<DownloadResponseType, Object> e)
        {
            {
                if (ItemList != null)
                {
                    try
                    {
                        // Every event value is expected to be a DownloadPrameter; a failed cast
                        // falls into the outer catch.
                        DownloadPrameter v = (DownloadPrameter)e.Value;

                        switch (e.Key)
                        {
                            case DownloadResponseType.STARTED:
                                // For STARTED, COMPLETED and CANCELLED the value is the song ID;
                                // only items already paged into ItemList are updated.
                                ItemData item = ItemList.Where(x => x.Id == v.DownloadValue.ToString()).FirstOrDefault();
                                if (item != null)
                                {
                                    item.IsDownloading = Visibility.Visible;
                                }
                                break;
                            case DownloadResponseType.DOWNLOADING:
                                // For DOWNLOADING the value has the form id|received|total.
                                var Progress = v.DownloadValue.ToString().Split('|');

                                    try
                                    {
                                        ItemData item1 = ItemList.Where(x => x.Id == Progress[0]).FirstOrDefault();
                                        if (item1 != null)
                                        {
                                            item1.IsDownloading = Visibility.Visible;
                                            // Integer percentage: e.g. 512|2048 gives 512*100/2048
                                            // = 25. A zero total or a non-numeric part throws and
                                            // is swallowed, leaving the item unchanged.
                                            int progress = Convert.ToInt32(Progress[1]) * 100 / (Convert.ToInt32(Progress[2]));
                                          
                                            item1.CurrentByte = progress;
                                          
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                break;
                            case DownloadResponseType.COMPLETED:
                                ItemData item2 = ItemList.Where(x => x.Id == v.DownloadValue.ToString()).FirstOrDefault();
                                if (item2 != null)
                                {
                                    item2.IsDownloading = Visibility.Collapsed;
                                    item2.Downloadstatus = "Complete";
                                  // Records the finished song under the key Param.Id-Param.Type,
                                  // e.g. 42-song, and keeps the list the helper returns.
                                  rentedItems = new RentIdsHelper().Current.InsertIfNotExsist(Param.Id + "-" + Param.Type, v.DownloadValue.ToString());
                                }
                                break;
                            case DownloadResponseType.CANCELLED:
                                ItemData item3 = ItemList.Where(x => x.Id == v.DownloadValue.ToString()).FirstOrDefault();
                                if (item3 != null)
                                {
                                    item3.IsDownloading = Visibility.Collapsed;
                                }
                                break;

                        }
                    }
                    catch (Exception p)
                    {
                           
                    }

                }
            }

        }
        /// <summary>
        /// Created once on first get. The command parameter is the BtnParameter string that
        /// loaddata sets for the empty or error state.
        /// </summary>
        public RelayCommand RetryOrHome
        {
            get
            {
                if (retryOrHome == null)
                {
                    retryOrHome = new RelayCommand(async (obj) =>
                    {

                        switch (obj.ToString())
                        {

                            case "Explore":
                                navigationHelper.GoDashBoard(false);
                                break;
                            case "Retry":
                               // loaddata reloads only when ItemList is null or empty, so Retry
                               // does nothing while results are held.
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

        public string ImgSource
        {
            get { return imgSource; }
            set
            {
                imgSource = value;
                RaisePropertyChanged("ImgSource");
            }
        }

        public string TextContent
        {
            get { return textContent; }
            set
            {
                textContent = value;
                RaisePropertyChanged("TextContent");
            }
        }

        public string BtnContent
        {
            get { return btnContent; }
            set
            {
                btnContent = value;
                RaisePropertyChanged("BtnContent");
            }
        }

        public string BtnParameter
        {
            get { return btnParameter; }
            set
            {
                btnParameter = value;
                RaisePropertyChanged("BtnParameter");
            }
        }
        /// <summary>
        /// Starts true so the empty or error panel stays hidden until a load reports zero songs.
        /// </summary>
        public bool IsDataAvailable
        {
            get { return isDataAvailable; }
            set
            {
              
                isDataAvailable =value;
                RaisePropertyChanged("IsDataAvailable");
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
            get { return songsAvailable; }
            set
            {
                songsAvailable = value;
                RaisePropertyChanged("SongsAvailable");
            }
        }

        public ItemData Param
        {
            get { return param; }
            set
            {
                param = value;
                RaisePropertyChanged("Param");
            }
        }

        public int TotalSongs
        {
            get { return totalSongs; }
            set
            {
                totalSongs = value;
                RaisePropertyChanged("TotalSongs");
            }
        }

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                RaisePropertyChanged("Title");
            }
        }

        public IncrementalLoadingCollection<SaerchAllSongByFilterSource, ItemData> ItemList
        {
            get { return itemList; }
            set
            {
                itemList = value;
                RaisePropertyChanged("ItemList");
            }
        }


        /// <summary>
        /// Required caching keeps this page instance across back navigation, which lets LoadState
        /// skip the reload when items are already held.
        /// </summary>
        public override void Init(Page page)
        {

            Initialize(page);
            _page = page;

            _page.NavigationCacheMode = Windows.UI.Xaml.Navigation.NavigationCacheMode.Required;
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }



        /// <summary>
        /// Runs when leaving the page: records the screen close, stops listening for download
        /// events and calls Distroy.
        /// </summary>
        private void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {

            DataBaseManager.HelperClass.AppSetting.ScreenId = "SEARCH_RESULT";
            AnalyticHelper.SetScreenClosed();

            DownloadManager cur = new DownloadManager();
            cur.Current.DownloadAction -= Current_DownloadAction;
            Distroy();
        }

        /// <summary>
        /// Param is null when the navigation parameter is not an ItemData.
        /// </summary>
        private void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            DataBaseManager.HelperClass.AppSetting.ScreenId = "SEARCH_RESULT";
            AnalyticHelper.SetScreenOpen();
          
            DownloadManager cur = new DownloadManager();
            cur.Current.DownloadAction += Current_DownloadAction;

                Param = e.NavigationParameter as ItemData;



            
                if (ItemList == null || ItemList.Count == 0)
                {
                
                    loaddata();
                    
                }
            

        }

        /// <summary>
        /// Builds the list only when none is held; every exception, including one from a null
        /// Param, is swallowed and leaves the current state as it was.
        /// </summary>
        public async void loaddata()
        {
            try
            {
                if (ItemList == null || ItemList.Count == 0)
                {
              
                    paramter = new Dictionary<string, object>();
                    paramter.Add("Type", Param.Type);
                    paramter.Add("Query", Param.ContentLang);
                    // SelectedItem relies on this shape when it pulls the query back out of Title.
                    Title = Param.Title + " - '" + paramter["Query"].ToString() + "'";
                    // Shown only while the rent and download lookups run; later paging is reported
                    // through OnLoadingChanged.
                    Isloading = Visibility.Visible;
                  rentedItems = new RentIdsHelper().Current.Rents(Param.Id, Param.Type);
                    List<string> dload = new List<string>();

                    // dload stays empty when nothing is rented, so the marking step in the
                    // callback is skipped.
                    if (rentedItems != null && rentedItems.Count>0)
                    {
                        dload = await new RentIdsHelper().Current.CheckDownload(rentedItems);

                    }
                    Isloading = Visibility.Collapsed;
                    // The callback gets each page response as an object and runs on the dispatcher
                    // because it sets bound properties.
                    ItemList = new IncrementalLoadingCollection<SaerchAllSongByFilterSource, ItemData>(Token, paramter, 50, Param.Subtype, Param.Id.ToLower(),
                        async (s, d) =>
                           {
                               await _page.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                               {
                               var Data = d as ItemData;
                               if (Data != null)
                               {
                                    // Keeps the previous total when a response carries none, so a
                                    // later page that fails does not hide songs already loaded.
                                    TotalSongs = Data.Total > 0 ? Data.Total : TotalSongs;
                                   if (Data.Items != null && Data.Items.Count>0 && dload.Count > 0)
                                   {
                                       foreach (var item in dload)
                                       {
                                           // IDs from CheckDownload are matched only against this
                                           // page's items; items on later pages are checked when
                                           // their own page arrives.
                                           var ab = Data.Items.Where(x => x.Id == item.ToString()).FirstOrDefault();
                                           if (ab != null)
                                           {
                                               ab.Downloadstatus = "Complete";
                                           }
                                       }
                                   }
                                   // If the response succeeded but held no songs, the panel shows
                                   // the no-content image and offers Retry. If it failed and
                                   // nothing is loaded, it shows the error image and offers
                                   // Explore.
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
                           }, OnLoadingChanged);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Paging may report from another thread, so the change is marshalled to the page
        /// dispatcher before Isloading is touched.
        /// </summary>
        private async void OnLoadingChanged(object sender, bool isLoading)
        {
            await _page.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                if (isLoading)
                {
                    Isloading = Visibility.Visible;
                    return;
                }
                Isloading = Visibility.Collapsed;
            });
        }

        /// <summary>
        /// Skipped in design mode and whenever the navigation helper does not allow clearing.
        /// Otherwise it resets to the state before the first load, so LoadState reloads next time.
        /// </summary>
        public override void ClearCache()
        {
            if (isInDesignMode)
            {
                return;
            }

            if (navigationHelper.CanClearCache)
            {
                ItemList = null;
                // title and selectedItem are cleared through their fields, so no change
                // notification is raised for them.
                title = null;
                selectedItem = null;
                Isloading = Visibility.Collapsed;
                SongsAvailable = false;
                Param = null;
                TotalSongs = 0;
               IsDataAvailable= true;         
            }
        }
    }
}
