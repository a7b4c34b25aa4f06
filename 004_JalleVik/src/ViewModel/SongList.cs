using System;
using System.Collections.Generic;
using System.Linq;
using DataBaseManager.HelperClass;
using JalleVik.Api.DataClass;
using JalleVik.Utility;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace JalleVik.ViewModel
{
    /// <summary>
    /// View model for the songs of an album, playlist, artist or mood. It pages the songs in 50 at
    /// a time through ViewAllMusicByFilterSource, plays a tapped song, and hands the loaded songs
    /// to the bottom bar's add to queue and add to playlist (ContentHelper.SLItemData).
    /// </summary>
    public class SongList : IviewModel
    {
        public Page _page;
        IncrementalLoadingCollection<ViewAllMusicByFilterSource, ItemData> data;
        PrameterHelperGoSongList param;
        ItemData itemSelected;
        string songID, songImage, title;
        int totalSongs, downloadedSong;
        Visibility pageContentVisibility = Visibility.Collapsed;
        Visibility _isloading = Visibility.Collapsed;
        bool songsAvailable = true;
        bool isDataAvailable = true;
        string downloadandCancelVisibility = "download all";
        RelayCommand retryButton_Command, homePageButton;

        public IncrementalLoadingCollection<ViewAllMusicByFilterSource, ItemData> Data
        {
            get { return data; }
            set { data = value; RaisePropertyChanged("Data"); }
        }

        public PrameterHelperGoSongList Param
        {
            get { return param; }
            set { param = value; RaisePropertyChanged("Param"); }
        }

        /// <summary>
        /// A tapped song is played (or queued while music plays); the selection is then cleared so
        /// the same song can be tapped again.
        /// </summary>
        public ItemData ItemSelected
        {
            get { return itemSelected; }
            set
            {
                itemSelected = value;
                if (value != null)
                {
                    navigationHelper.PlaySong(value.Id);
                    itemSelected = null;
                }
                RaisePageEvent(new KeyValuePair<string, object>("CLEAR-SELECTED-INDEX", null));
                RaisePropertyChanged("ItemSelected");
            }
        }

        public string SongID
        {
            get { return songID; }
            set { songID = value; RaisePropertyChanged("SongID"); }
        }

        public string SongImage
        {
            get { return songImage; }
            set { songImage = value; RaisePropertyChanged("SongImage"); }
        }

        public string Title
        {
            get { return title; }
            set { title = value; RaisePropertyChanged("Title"); }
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

        public Visibility PageContentVisibility
        {
            get { return pageContentVisibility; }
            set { pageContentVisibility = value; RaisePropertyChanged("PageContentVisibility"); }
        }

        public Visibility Isloading
        {
            get { return _isloading; }
            set { _isloading = value; RaisePropertyChanged("Isloading"); }
        }

        public bool SongsAvailable
        {
            get { return songsAvailable; }
            set { songsAvailable = value; RaisePropertyChanged("SongsAvailable"); }
        }

        /// <summary>
        /// Starts true, so the empty or error view stays hidden until a load finds no songs.
        /// </summary>
        public bool IsDataAvailable
        {
            get { return isDataAvailable; }
            set { isDataAvailable = value; RaisePropertyChanged("IsDataAvailable"); }
        }

        /// <summary>
        /// The label of the list's download button: "download all" or "cancel all".
        /// </summary>
        public string DownloadandCancelVisibility
        {
            get { return downloadandCancelVisibility; }
            set { downloadandCancelVisibility = value; RaisePropertyChanged("DownloadandCancelVisibility"); }
        }

        public RelayCommand RetryButton_Command
        {
            get { return retryButton_Command ?? (retryButton_Command = new RelayCommand(obj => loaddata())); }
            set { retryButton_Command = value; }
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
            // Required keeps this page and its list when another list is opened from it; the page
            // clears them itself on a new navigation.
            _page.NavigationCacheMode = NavigationCacheMode.Required;
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }

        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            AppSetting.ScreenId = "ALBUM";
            AnalyticHelper.SetScreenClosed();
            Distroy();
        }

        void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            AppSetting.ScreenId = "ALBUM";
            AnalyticHelper.SetScreenOpen();
            Param = (PrameterHelperGoSongList)e.NavigationParameter;
            Title = Param.Title;
            if (Data == null)
                loaddata();
            else
                SetBarSongs();
        }

        /// <summary>
        /// Replaces the list, so Retry starts again from the first page. The list is shown while it
        /// loads (a collapsed list asks for no pages) and hidden again if no song comes.
        /// </summary>
        public void loaddata()
        {
            IsDataAvailable = true;
            PageContentVisibility = Visibility.Visible;
            Data = new IncrementalLoadingCollection<ViewAllMusicByFilterSource, ItemData>(Token, null, 50, Param.Type, Param.Id,
                async (s, d) => await _page.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    // The source gives an ItemData with no total when a page fails or brings
                    // nothing; the totals already shown are kept then.
                    var itemData = d as ItemData;
                    if (itemData != null && itemData.Total > 0)
                    {
                        SongID = itemData.Id;
                        SongImage = !string.IsNullOrEmpty(itemData.LargeImage) ? itemData.LargeImage : SongImage;
                        TotalSongs = itemData.Total;
                        DownloadedSong = itemData.Downloaded != 0 ? itemData.Downloaded : DownloadedSong;
                    }
                    SongsAvailable = TotalSongs > 0;
                    IsDataAvailable = TotalSongs > 0;
                    PageContentVisibility = TotalSongs > 0 ? Visibility.Visible : Visibility.Collapsed;
                    SetBarSongs();
                }), async (o, i) => await _page.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => Isloading = i ? Visibility.Visible : Visibility.Collapsed));
        }

        /// <summary>
        /// The bottom bar's add to queue and add to playlist take the songs loaded so far and fetch
        /// the rest of the list by its id, type and total.
        /// </summary>
        void SetBarSongs()
        {
            ContentHelper.SLItemData = Data.ToList();
            ContentHelper.sCurrentTotalSong = Data.Count;
            ContentHelper.sTotalSong = TotalSongs;
            ContentHelper.sAlbumID = Param.Id;
            ContentHelper.sAlbumType = Param.Type;
        }

        public override void ClearCache()
        {
            if (isInDesignMode) return;
            if (navigationHelper.CanClearCache)
            {
                Data = null;
                TotalSongs = 0;
                DownloadedSong = 0;
                PageContentVisibility = Visibility.Collapsed;
                IsDataAvailable = true;
                DownloadandCancelVisibility = "download all";
            }
        }
    }
}
