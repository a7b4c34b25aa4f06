/*
 * A view model for the page listing the songs of one purchased or rented collection, and it also
 * mirrors their download state. Init hooks the navigation LoadState and SaveState events and
 * stores the page, so it must run before navigation loads. LoadState reads the navigation
 * parameter, rebuilds Items through loaddata and subscribes to download-manager events. The
 * incremental source's callbacks and the download events update the per-item status, the header
 * counts and the string label in DownloadandCancelVisibility. SaveState unsubscribes from the
 * download events and tears the view model down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DataBaseManager.HelperClass;
using Windows.Networking.BackgroundTransfer;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using JalleVik.Api.DataClass;
using JalleVik.localDatabase.Helpers;
using JalleVik.Utility;

namespace JalleVik.ViewModel.MyMusic
{
    /// <summary>
    /// The bound state resets through ClearCache. The collection itself is rebuilt on every
    /// loaddata call, so a retry replaces Items rather than appending to it.
    /// </summary>
    public class PurchaseList : IviewModel
    {
        #region DesignProperty

        /// <summary>
        /// The content stays hidden until the source's callback reports the end of loading with a
        /// non-zero TotalSongs.
        /// </summary>
        private Visibility pageContentVisibility = Visibility.Collapsed;

        public Visibility PageContentVisibility
        {
            get
            {
                return pageContentVisibility;
            }

            set
            {
                pageContentVisibility = value;
                RaisePropertyChanged("PageContentVisibility");
            }
        }

        /// <summary>
        /// Despite its name, this holds the button label, not a Visibility. The code sets only
        /// "download all", "cancel all" and "downloaded".
        /// </summary>
        private string downloadandCancelVisibility = "download all";




        public string DownloadandCancelVisibility
        {
            get
            {
                return downloadandCancelVisibility;
            }

            set
            {
                downloadandCancelVisibility = value;
                RaisePropertyChanged("DownloadandCancelVisibility");
            }
        }

        private bool songsAvailable;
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
        private bool isPlaySongEnabled = true;
        public bool IsPlaySongEnabled
        {
            get
            {
                return isPlaySongEnabled;
            }

            set
            {
                isPlaySongEnabled = value;
                RaisePropertyChanged("IsPlaySongEnabled");
            }
        }
        private RelayCommand retryButton_Command;
        public RelayCommand RetryButton_Command
        {
            get
            {
                if (this.retryButton_Command == null)
                {
                    // Retrying discards the current Items and builds a new incremental collection
                    // from the first page, using the same param.
                    this.retryButton_Command = new RelayCommand(
                     async obj =>

                       {
                           loaddata(true);
                       });
                }

                return this.retryButton_Command;
            }
            set { this.retryButton_Command = value; }
        }
        private string filterText;

        private RelayCommand homePageButton;
        public RelayCommand HomePageButton
        {
            get
            {
                if (this.homePageButton == null)
                {
                    this.homePageButton = new RelayCommand(
                     async obj =>

                    {

                        // The false argument is passed through to GoDashBoard unchanged.
                        navigationHelper.GoDashBoard(false);
                    });
                }

                return this.homePageButton;
            }
            set { this.homePageButton = value; }
        }
        public string FilterText
        {
            get
            {
                return filterText;
            }

            set
            {
                filterText = value;
                RaisePropertyChanged("FilterText");
            }
        }
        public Page _page;
        /// <summary>
        /// This is set from the navigation parameter in LoadState. Its Id and Type form the
        /// rent-list key, and both are read without a null check by loaddata, RemoveSingleSong and
        /// the COMPLETED handler.
        /// </summary>
        private PrameterHelperGoSongList _param;

        /// <summary>
        /// This is a count of downloaded songs in the collection. It is compared with TotalSongs to
        /// decide when the label becomes "downloaded".
        /// </summary>
        private int _downloadedSong;
        private string songImage;
        private int totalSongs;
        private int missingSongs;
        private string title;
        private Visibility downloadMissingMessage;



        public PrameterHelperGoSongList param
        {
            get
            {
                return _param;
            }

            set
            {
                _param = value;
                RaisePropertyChanged("param");
            }
        }

        public int DownloadedSong
        {
            get
            {
                return _downloadedSong;
            }

            set
            {
                _downloadedSong = value;
                RaisePropertyChanged("DownloadedSong");
            }
        }

        public string SongImage
        {
            get
            {
                return songImage;
            }

            set
            {
                songImage = value;
                RaisePropertyChanged("SongImage");
            }
        }

        public int TotalSongs
        {
            get
            {
                return totalSongs;
            }

            set
            {
                totalSongs = value;
                RaisePropertyChanged("TotalSongs");
            }
        }

        public int MissingSongs
        {
            get
            {
                return missingSongs;
            }

            set
            {
                missingSongs = value;
                RaisePropertyChanged("MissingSongs");
            }
        }

        public string Title
        {
            get
            {
                return title;
            }

            set
            {
                title = value;
                RaisePropertyChanged("Title");
            }
        }

        public Visibility DownloadMissingMessage
        {
            get
            {
                return downloadMissingMessage;
            }

            set
            {
                downloadMissingMessage = value;
                RaisePropertyChanged("DownloadMissingMessage");
            }
        }
        private ItemData selectedItem;
        /// <summary>
        /// This backs PlayAllSong; nothing else in this class fills it.
        /// </summary>
        List<string> _playAllSong;
        public ItemData SelectedItem
        {
            get
            {
                return selectedItem;
            }

            // Choosing a song starts playback and then resets the selection to null, so the same
            // row can be tapped again. The nested set raises the clear event and the change
            // notification once, and the outer set raises them again.
            set
            {
                selectedItem = value;
                if (value != null)
                {
                    // Only items whose Type is "song", in any letter case, react to selection;
                    // other types simply stay selected.
                    if (value.Type.ToLower() == "song")
                    {
                        navigationHelper.PlaySong(value.Id);
                        SelectedItem = null;
                    }
                }
                // This page event is raised on every set, including null, so the view can clear
                // its list's selected index.
                RaisePageEvent(new KeyValuePair<string, object>("CLEAR-SELECTED-INDEX", null));
                RaisePropertyChanged("SelectedItem");
            }
        }
        public List<string> PlayAllSong
        {
            get
            {
                return _playAllSong;
            }

            set
            {
                _playAllSong = value;
                RaisePropertyChanged("PlayAllSong");
            }
        }
        /// <summary>
        /// This resets the view model to its field defaults so a cached page does not show the
        /// previous collection. It does nothing in the designer, or when the navigation helper
        /// reports that the cache may not be cleared.
        /// </summary>
        public override void ClearCache()
        {
            if (isInDesignMode)
                return;
            if (navigationHelper.CanClearCache)
            {



                Items = null;
                SelectedItem = null;
                DownloadedSong = 0;
                Isloading = Visibility.Collapsed;
                TotalSongs = 0;
                MissingSongs = 0;
                DownloadedSong = 0;
                param = default(PrameterHelperGoSongList);

                SongImage = null;

                SongsAvailable = false;
                PageContentVisibility = Visibility.Collapsed;
                DownloadandCancelVisibility = "download all";
                // Title, FilterText, IsPlaySongEnabled, IsNetworkMessageVisibility and
                // DownloadMissingMessage are left as they are.
                IsDataAvailable = true;

            }
        }

        #endregion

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

        /// <summary>
        /// When false, the view shows an empty state. This happens once loading finishes with a
        /// TotalSongs of zero.
        /// </summary>
        private bool isDataAvailable = true;

        public bool IsDataAvailable
        {
            get
            {
                return isDataAvailable;
            }

            set
            {
                isDataAvailable = value;
                RaisePropertyChanged("IsDataAvailable");
            }
        }
        private Visibility isNetworkMessageVisibility = Visibility.Collapsed;

        public Visibility IsNetworkMessageVisibility
        {
            get
            {
                return isNetworkMessageVisibility;
            }

            set
            {
                isNetworkMessageVisibility = value;
                RaisePropertyChanged("IsNetworkMessageVisibility");
            }
        }
        public PurchaseList()
        {

        }

        private IncrementalLoadingCollection<PurchaseByFilterSource, ItemData> _items;
        /// <summary>
        /// These are song ids from the rent list for this collection. loaddata fills the list, and
        /// the COMPLETED handler replaces it with the list returned after inserting the finished
        /// song.
        /// </summary>
        private List<string> rentedItems;

        public IncrementalLoadingCollection<PurchaseByFilterSource, ItemData> Items
        {
            get
            {
                return _items;
            }

            set
            {
                _items = value;
                RaisePropertyChanged("Items");
            }
        }

        public override void Init(Page page)
        {

            this.Initialize(page);


            _page = page;

            // Required keeps this page instance alive across navigation, so this view model and
            // its Items survive. ClearCache therefore handles the reset.
            _page.NavigationCacheMode = NavigationCacheMode.Required;

            // These subscriptions are what drive the load and teardown path. Without them
            // LoadState would never read param or call loaddata.
            this.navigationHelper.LoadState += navigationHelper_LoadState;
            this.navigationHelper.SaveState += navigationHelper_SaveState;
           
        }

        private void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            // Detaching the handler stops download events from touching Items after the page is
            // left.
            new DownloadManager().Current.DownloadAction -= Current_DownloadAction;
            AppSetting.ScreenId = "PURCHASED";
            AnalyticHelper.SetScreenClosed();
            // This runs after the screen id and analytics are updated, so the teardown comes last.
            Distroy();
        }

        private async void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            // The cast throws if the page was navigated to without a PrameterHelperGoSongList.
            param = (PrameterHelperGoSongList)e.NavigationParameter;
            // Any non-empty download queue shows "cancel all" at once, even before items load.
            // loaddata later narrows this down per item.
            if (await new JalleVik.Utility.DownloadManager().Current.hasDownloadQueue())
            {
                DownloadandCancelVisibility = "cancel all";
            }
            loaddata(true);
            // The subscription is made after loaddata is started, so events that arrive before
            // Items is assigned either fall into the null checks or end in the handler's catch.
            new JalleVik.Utility.DownloadManager().Current.DownloadAction += Current_DownloadAction;

        }


        public async void loaddata(bool value)
        {

            
            // The rent-list key is the collection id and the lowercased type joined by a hyphen.
            // For example, Id "42" with Type "Album" gives "42-album".
            rentedItems = await new DataBaseManager.HelperClass.RentIdsHelper().Current.getIdList(param.Id + "-" + param.Type.ToLower());
            // dload holds the ids the helper reports as downloaded. It is used below to mark items
            // of each loaded page "Complete". It is captured once per loaddata call, so downloads
            // that finish later are reflected only through the COMPLETED event.
            List<string> dload = await new DataBaseManager.HelperClass.RentIdsHelper().Current.CheckDownload(rentedItems);
            // The source reads the collection id as its type and the whole parameter for Total.
            Items = new IncrementalLoadingCollection<PurchaseByFilterSource, ItemData>(Token, param, 50, param.Id, param.Id
            , async (s, d) =>
            {
                // The source invokes its callbacks off the UI thread, so every bound property is
                // set through the page's dispatcher.
                await _page.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
                {
                    // A non-null ItemData carries a page of results plus the header fields. A null
                    // value is treated as the end-of-loading signal and handled in the else
                    // branch.
                    ItemData _data = d as ItemData;
                    if (_data != null)
                    {
                        IsPlaySongEnabled = true;
                        // A zero or empty value in a page counts as "not sent" and keeps the
                        // earlier value. For example, with a first page at Downloaded 3 and a
                        // later page at 0, DownloadedSong stays 3.
                        DownloadedSong = _data.Downloaded != 0 ? _data.Downloaded : DownloadedSong;
                        SongImage = !string.IsNullOrEmpty(_data.LargeImage) ? _data.LargeImage : SongImage;
                        Title = !string.IsNullOrEmpty(_data.Title) ? _data.Title : Title;
                        TotalSongs = _data.Total != 0 ? _data.Total : TotalSongs;

                        if (_data.Items.Count != 0 && dload.Count != 0)
                        {
                            foreach (string item in dload)
                            {
                                // Only the first item with a matching id is marked. Ids in dload
                                // that are not on this page are ignored.
                                ItemData downloadedItem = _data.Items.Where(x => x.Id == item.ToString()).FirstOrDefault();
                                if (downloadedItem != null)
                                {
                                    downloadedItem.Downloadstatus = "Complete";
                                }
                            }
                        }

                        // This check is repeated for each page, because only at this point is it
                        // known whether the page's items are the ones being downloaded.
                        if (await new JalleVik.Utility.DownloadManager().Current.hasDownloadQueue())
                        {
                            IReadOnlyList<DownloadOperation> downloads = await BackgroundDownloader.GetCurrentDownloadsAsync();
                            foreach (DownloadOperation item in downloads)
                            {
                                // Active background downloads are matched to songs by the result
                                // file's name, which must equal the item id. One match on this
                                // page is enough to show "cancel all".
                                if (_data.Items != null && _data.Items.Count > 0 && _data.Items.Where(x => x.Id == item.ResultFile.Name.ToString()).Count() > 0)
                                {
                                    DownloadandCancelVisibility = "cancel all";
                                }
                            }
                        }

                        // This runs after the queue check, so a fully downloaded collection shows
                        // "downloaded" even if the earlier step chose "cancel all". For example,
                        // 12 downloaded of 12 total gives "downloaded", while 11 of 12 leaves the
                        // label alone.
                        if (DownloadedSong > 0 && TotalSongs > 0 && DownloadedSong == TotalSongs)
                        {
                            DownloadandCancelVisibility = "downloaded";
                        }
                    }
                    else
                    {
                        // TotalSongs is still zero only if no page ever reported a non-zero Total,
                        // which is treated as an empty collection.
                        if (TotalSongs == 0)
                        {
                            IsDataAvailable = false;
                            PageContentVisibility = Visibility.Collapsed;
                        }
                        else
                        {
                            IsDataAvailable = true;
                            PageContentVisibility = Visibility.Visible;
                        }
                    }
                });
            }
            , async (o, i) =>
            {
                // The boolean from the source toggles the loading indicator, and this too is
                // marshalled to the UI thread.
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




       /// <summary>
       /// This removes one song from the purchase record, the local collection and the rent list
       /// for param's id and type, in that order. Items is not changed here. Any exception is
       /// caught and dropped, so a failure midway leaves the earlier steps done and the caller
       /// uninformed.
       /// </summary>
       public async void RemoveSingleSong(string songid)
        {

            try
            {
                AnalyticHelper.SetPurchasedDelete(songid);
                // This removal is awaited before the local collection is touched.
                await new RentIds().removeSong(songid);
                new DatabaseHelperClass().removeItemFromCollection(param.Id, songid);

                new DataBaseManager.HelperClass.RentIdsHelper().Current.removesongfromrent(param.Id, param.Type.ToLower(), songid);
            }
            catch (Exception exp)
            {

            }




        }
        /// <summary>
        /// This handles download-manager events for any song, finds the matching row in Items by
        /// id, and updates its progress or status. Any exception, such as a failed cast of e.Value
        /// or Items being null when Where runs, is caught here, and the event is then ignored.
        /// </summary>
        async void Current_DownloadAction(object sender, KeyValuePair<DownloadResponseType, object> e)
        {
            try
            {
                DownloadPrameter Value = (DownloadPrameter)e.Value;
                switch (e.Key)
                {
                    case DownloadResponseType.STARTED:
                        // The STARTED, COMPLETED and CANCELLED events carry the bare song id in
                        // DownloadValue, and the first item with that id is updated.
                        ItemData startedItem = Items.Where(x => x.Id == Value.DownloadValue.ToString()).FirstOrDefault();
                        if (startedItem != null)
                        {
                            startedItem.IsDownloading = Visibility.Visible;
                        }
                        break;
                    case DownloadResponseType.DOWNLOADING:
                        {
                            // Only this branch checks Items for null. The other branches rely on
                            // the catch below when no collection has been built yet.
                            if (Items != null)
                            {
                                // For progress events the DownloadValue text is split on '|' into
                                // song id, bytes received and total bytes, in that order.
                                string[] items = Value.DownloadValue.ToString().Split('|');
                                ItemData DownloadSelectedItem = (ItemData)Items.Where(x => x.Id == items[0]).FirstOrDefault();

                                if (DownloadSelectedItem != null)
                                {
                                    DownloadSelectedItem.IsDownloading = Visibility.Visible;
                                    // The percentage uses integer division after scaling by 100.
                                    // For example, 512 bytes of 2048 gives 51200 / 2048 = 25. A
                                    // total of 0 throws, and the catch absorbs it after
                                    // IsDownloading was already made visible.
                                    int currentbyte = Convert.ToInt32(items[1]) * 100 / Convert.ToInt32(items[2]);
                                    DownloadSelectedItem.CurrentByte = currentbyte;

                                }
                            }
                            break;
                        }

                    case DownloadResponseType.COMPLETED:
                        ItemData completedItem = Items.Where(x => x.Id == Value.DownloadValue.ToString()).FirstOrDefault();
                        if (completedItem != null)
                        {
                            completedItem.IsDownloading = Visibility.Collapsed;
                            completedItem.Downloadstatus = "Complete";

                            // The finished song is added to this collection's rent list under the
                            // same "id-type" key that loaddata uses, and the returned list
                            // replaces rentedItems.
                            rentedItems = new DataBaseManager.HelperClass.RentIdsHelper().Current.InsertIfNotExsist(param.Id + "-" + param.Type.ToLower(), Value.DownloadValue.ToString());

                            // The downloaded count is recomputed from the whole rent list rather
                            // than incremented. A null result counts as zero.
                            List<string> downloadedItems = await new DataBaseManager.HelperClass.RentIdsHelper().Current.CheckDownload(rentedItems);
                            if (downloadedItems == null)
                            {
                                DownloadedSong = 0;
                            }
                            else
                            {
                                DownloadedSong = downloadedItems.Count;
                            }
                            // The label becomes "downloaded" when all songs are done. Otherwise it
                            // returns to "download all" only once the queue is empty, so it keeps
                            // "cancel all" while other downloads are still pending. For example,
                            // with TotalSongs 10, a count of 7 and an empty queue gives "download
                            // all".
                            if (DownloadedSong > 0 && TotalSongs > 0 && DownloadedSong == TotalSongs)
                            {
                                DownloadandCancelVisibility = "downloaded";
                            }
                            else if (!await new JalleVik.Utility.DownloadManager().Current.hasDownloadQueue())
                            {
                                DownloadandCancelVisibility = "download all";
                            }
                        }
                        break;
                    // A cancelled song only loses its progress indicator. Its Downloadstatus and
                    // the label are left unchanged.
                    case DownloadResponseType.CANCELLED:
                        ItemData cancelledItem = Items.Where(x => x.Id == Value.DownloadValue.ToString()).FirstOrDefault();
                        if (cancelledItem != null)
                        {
                            cancelledItem.IsDownloading = Visibility.Collapsed;
                        }
                        break;

                }
            }
            catch (Exception)
            {
            }
        }


    }
}
