using System;
using System.Collections.Generic;
using System.Linq;
using DataBaseManager.HelperClass;
using JalleVik.Api.DataClass;
using JalleVik.localDatabase.Helpers;
using JalleVik.Utility;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace JalleVik.ViewModel.MyMusic
{
    /// <summary>
    /// View model for one of the user's collections: rented songs, liked songs or a playlist. It
    /// pages the songs in through PurchaseByFilterSource (the collection id picks the call), plays
    /// a tapped song, removes a song from the collection, and hands the loaded songs to the bottom
    /// bar's add to queue and add to playlist (ContentHelper.SLItemData).
    /// </summary>
    public class MusicCollectons : IviewModel
    {
        public Page _page;
        IncrementalLoadingCollection<PurchaseByFilterSource, ItemData> items;
        PrameterHelperGoSongList _param;
        ItemData selectedItem;
        string title, songImage;
        int totalSongs, downloadedSong, missingSongs;
        Visibility pageContentVisibility = Visibility.Collapsed;
        Visibility downloadDetailVisibility = Visibility.Collapsed;
        Visibility _isloading = Visibility.Collapsed;
        bool isDataAvailable = true;
        string downloadandCancelVisibility = "download all";
        RelayCommand homePageButton;

        public IncrementalLoadingCollection<PurchaseByFilterSource, ItemData> Items
        {
            get { return items; }
            set { items = value; RaisePropertyChanged("Items"); }
        }

        public PrameterHelperGoSongList param
        {
            get { return _param; }
            set { _param = value; RaisePropertyChanged("param"); }
        }

        /// <summary>
        /// A tapped song is played (or queued while music plays); the selection is then cleared so
        /// the same song can be tapped again.
        /// </summary>
        public ItemData SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                if (value != null)
                {
                    navigationHelper.PlaySong(value.Id);
                    selectedItem = null;
                }
                RaisePageEvent(new KeyValuePair<string, object>("CLEAR-SELECTED-INDEX", null));
                RaisePropertyChanged("SelectedItem");
            }
        }

        public string Title
        {
            get { return title; }
            set { title = value; RaisePropertyChanged("Title"); }
        }

        public string SongImage
        {
            get { return songImage; }
            set { songImage = value; RaisePropertyChanged("SongImage"); }
        }

        public int TotalSongs
        {
            get { return totalSongs; }
            set { totalSongs = value; RaisePropertyChanged("TotalSongs"); }
        }

        public int DownloadedSong
        {
            get { return downloadedSong; }
            set { downloadedSong = value; RaisePropertyChanged("DownloadedSong"); }
        }

        /// <summary>
        /// The songs of the collection not yet saved offline.
        /// </summary>
        public int MissingSongs
        {
            get { return missingSongs; }
            set { missingSongs = value; RaisePropertyChanged("MissingSongs"); }
        }

        public Visibility PageContentVisibility
        {
            get { return pageContentVisibility; }
            set { pageContentVisibility = value; RaisePropertyChanged("PageContentVisibility"); }
        }

        public Visibility DownloadDetailVisibility
        {
            get { return downloadDetailVisibility; }
            set { downloadDetailVisibility = value; RaisePropertyChanged("DownloadDetailVisibility"); }
        }

        public Visibility Isloading
        {
            get { return _isloading; }
            set { _isloading = value; RaisePropertyChanged("Isloading"); }
        }

        /// <summary>
        /// Starts true, so the empty view stays hidden until a load finds no songs.
        /// </summary>
        public bool IsDataAvailable
        {
            get { return isDataAvailable; }
            set { isDataAvailable = value; RaisePropertyChanged("IsDataAvailable"); }
        }

        /// <summary>
        /// The label of the collection's download button: "download all" or "cancel all".
        /// </summary>
        public string DownloadandCancelVisibility
        {
            get { return downloadandCancelVisibility; }
            set { downloadandCancelVisibility = value; RaisePropertyChanged("DownloadandCancelVisibility"); }
        }

        public RelayCommand HomePageButton
        {
            get { return homePageButton ?? (homePageButton = new RelayCommand(obj => navigationHelper.GoDashBoard(false))); }
            set { homePageButton = value; }
        }

        public override void Init(Page page)
        {
            Initialize(page);
            _page = page;
            // Required keeps this page and its list while a song's info or another screen is open;
            // the page clears them itself on a new navigation.
            _page.NavigationCacheMode = NavigationCacheMode.Required;
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }

        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            AppSetting.ScreenId = "USER_PLAYLIST";
            AnalyticHelper.SetScreenClosed();
            Distroy();
        }

        void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            AppSetting.ScreenId = "USER_PLAYLIST";
            AnalyticHelper.SetScreenOpen();
            param = (PrameterHelperGoSongList)e.NavigationParameter;
            Title = param.Title;
            if (Items == null)
                loaddata();
            else
                SetBarSongs();
        }

        /// <summary>
        /// Pages the collection in from its first page. The source reads the collection id as its
        /// type and the whole parameter for Total and lastmodified.
        /// </summary>
        public void loaddata()
        {
            IsDataAvailable = true;
            Items = new IncrementalLoadingCollection<PurchaseByFilterSource, ItemData>(Token, param, 50, param.Id, param.Id,
                async (s, d) => await _page.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    ItemData _data = d as ItemData;
                    if (_data != null)
                    {
                        // A page that reports 0 or no image keeps what is already shown.
                        DownloadedSong = _data.Downloaded != 0 ? _data.Downloaded : DownloadedSong;
                        SongImage = !string.IsNullOrEmpty(_data.LargeImage) ? _data.LargeImage : SongImage;
                        TotalSongs = _data.Total != 0 ? _data.Total : TotalSongs;
                        MissingSongs = TotalSongs - DownloadedSong;
                        DownloadDetailVisibility = DownloadedSong > 0 ? Visibility.Visible : Visibility.Collapsed;
                    }
                    // Nothing loaded at all shows the empty view.
                    IsDataAvailable = TotalSongs > 0;
                    PageContentVisibility = TotalSongs > 0 ? Visibility.Visible : Visibility.Collapsed;
                    SetBarSongs();
                }), async (o, i) => await _page.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => Isloading = i ? Visibility.Visible : Visibility.Collapsed));
        }

        /// <summary>
        /// The bottom bar's add to queue and add to playlist take the songs loaded so far and fetch
        /// the rest of the collection by its id, type and total, as on SongList.
        /// </summary>
        void SetBarSongs()
        {
            ContentHelper.SLItemData = Items.ToList();
            ContentHelper.sCurrentTotalSong = Items.Count;
            ContentHelper.sTotalSong = TotalSongs;
            ContentHelper.sAlbumID = param.Id;
            ContentHelper.sAlbumType = param.Type;
        }

        /// <summary>
        /// Removes one song from the rent list, the stored collection and the rent ids, as the
        /// purchased list does. A failure stops the remaining steps and is swallowed.
        /// </summary>
        public async void RemoveSingleSong(string songid)
        {
            try
            {
                AnalyticHelper.SetPurchasedDelete(songid);
                await new RentIds().removeSong(songid);
                new DatabaseHelperClass().removeItemFromCollection(param.Id, songid);
                new RentIdsHelper().Current.removesongfromrent(param.Id, param.Type, songid);
            }
            catch (Exception)
            {
            }
        }

        public override void ClearCache()
        {
            if (isInDesignMode) return;
            if (navigationHelper.CanClearCache)
            {
                Items = null;
                TotalSongs = 0;
                DownloadedSong = 0;
                MissingSongs = 0;
                PageContentVisibility = Visibility.Collapsed;
                IsDataAvailable = true;
                DownloadandCancelVisibility = "download all";
            }
        }
    }
}
