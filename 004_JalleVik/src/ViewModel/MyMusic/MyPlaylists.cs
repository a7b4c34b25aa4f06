/*
 * Backs the user's playlist page by showing stored playlists at once, then refreshing them from
 * the server, with commands to delete them all, retry, or go to the dashboard. LoadState takes the
 * navigation parameter as ItemData for Param and the header image, then calls loaddata; SaveState
 * logs the screen close and calls Distroy. loaddata assigns Songs from MyMusicHelper's stored copy
 * first. When the server result's ResponseStatus is true, it assigns Songs again from that result
 * and saves it for the next visit. SongsAvailable and IsDataAvailable are both set from how that
 * load ends.
 */
using DataBaseManager.HelperClass;
using System;
using System.Collections.Generic;
using JalleVik.Api;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using JalleVik.Utility;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using JalleVik.Views.MyMusic;
using System.Threading;
using Windows.UI.Xaml;

namespace JalleVik.ViewModel.MyMusic
{
    public class MyPlaylists : IviewModel
    {


        private Visibility _isloading = Visibility.Collapsed;
        public Visibility Isloading
        {
            get
            {
                return this._isloading;
            }
            set
            {
                _isloading = value;
                this.RaisePropertyChanged("Isloading");
            }
        }

        private string pageImage;

        public string PageImage
        {
            get { return pageImage; }
            set { pageImage = value; RaisePropertyChanged("PageImage"); }
        }

        private bool songsAvailable;


        public bool SongsAvailable
        {
            get { return songsAvailable; }
            set { songsAvailable = value; RaisePropertyChanged("SongsAvailable"); }
        }

       /// <summary>
       /// Starts true, the same value ClearCache restores, so it turns false only when a load ends
       /// with no playlists: a server Count of 0, or a failed call with no stored items.
       /// </summary>
       private bool isDataAvailable=true;

        public bool IsDataAvailable
        {
            get { return isDataAvailable; }
            set { isDataAvailable = value; RaisePropertyChanged("IsDataAvailable"); }
        }

        private RelayCommand deleteButton_Command;
        public RelayCommand DeleteButton_Command
        {
            get
            {
                if (deleteButton_Command == null)
                {
                    deleteButton_Command = new RelayCommand(async (obj) =>
                    {

                        
                        // The whole Songs object goes to the helper; per-playlist delete events
                        // are logged and the page is left only when the helper returns true,
                        // otherwise nothing changes.
                        if (await new MyMusicHelper().DeleteAllPlayList(songs))
                        {
                            foreach (var x in songs.Items)
                            {
                                AnalyticHelper.SetDeletePlaylist(x.Id, "userplaylist", "PLAYLIST");
                            }
                            this.navigationHelper.GoBack();
                        }
                    });
                }

                return deleteButton_Command;
            }
        }


        private RelayCommand retryButton_Command;
        public RelayCommand RetryButton_Command
        {
            get
            {
                if (retryButton_Command == null)
                {
                    retryButton_Command = new RelayCommand(async (obj) =>
                    {
                        loaddata();
                    });
                }
                return retryButton_Command;
            }
            set { retryButton_Command = value; }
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

        private ItemData selectedItem;

        public ItemData SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;

                if (value != null)
                {
                    // Opens the picked playlist's collection, then drops the stored selection so
                    // the same playlist can be picked again; the clear-index event and change
                    // notification below are raised even for null, unlike in the root My Music
                    // view model.
                    navigationHelper.GotoMyMuiscCollection(value.Id, value.Type, value.Title, value.LastUpdated.ToString(), value.Total);
                    selectedItem = null;
                }

                RaisePageEvent(new KeyValuePair<string, object>("CLEAR-SELECTED-INDEX", null));
                RaisePropertyChanged("SelectedItem");
            }
        }



        private ItemData songs;

        public ItemData Songs
        {
            get { return songs; }
            set { songs = value; RaisePropertyChanged("Songs"); }
        }

        public override void ClearCache()
        {


            if (isInDesignMode) return;
            if (navigationHelper.CanClearCache == true)
            {

                Songs = null;
                // Setting SelectedItem to null here still raises the CLEAR-SELECTED-INDEX page
                // event.
                SelectedItem = null;

                PageImage = null;
                SongsAvailable = false;
                Param = null;
                IsDataAvailable = true;
            }

        }

        public override void Init(Page page)
        {
            Initialize(page);
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }

        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            AppSetting.ScreenId = "PLAYLIST";
            AnalyticHelper.SetScreenClosed();
            Distroy();
        }
        void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            AppSetting.ScreenId = "PLAYLIST";
            AnalyticHelper.SetScreenOpen();
            Param = e.NavigationParameter as ItemData;

            // A missing or non-ItemData parameter leaves Param null and keeps whatever PageImage
            // was already set.
            if (Param != null)
            {
                this.PageImage = Param.LargeImage;
            }

            // loaddata runs on every LoadState, so coming back from a playlist fetches the list
            // again.
            loaddata();
        }


        private RelayCommand homePageButton;
        public RelayCommand HomePageButton
        {
            get
            {
                if (homePageButton == null)
                {
                    homePageButton = new RelayCommand(async (obj) =>
                    {
                        navigationHelper.GoDashBoard(false);
                    });
                }

                return homePageButton;

            }
            set
            {
                homePageButton = value;
            }
        }
        public async void loaddata()
        {
            this.Isloading = Visibility.Visible;
            ItemData result = await new MyMusicHelper().GetMyPlaylist();
            Songs = result;
            // The loader is hidden as soon as the stored copy is in place, so the server request
            // runs with no loading indicator shown.
            this.Isloading = Visibility.Collapsed;
            CancellationTokenSource cancellationSource = new CancellationTokenSource();
            ItemData data = await new UserContent().getPlaylists(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, AppSetting.UserLanguage, 50, 0, 0, "", cancellationSource);
            if (data.ResponseStatus)
            {
                // Set through the property so a retry state shown by an earlier failed load is
                // hidden once playlists arrive.
                SongsAvailable = false;
                // IsDataAvailable follows the server's Count rather than the Items list: Count 0
                // sets it false, and Count 3 sets it true.
                if (data.Count == 0)
                {
                    IsDataAvailable = false;
                }
                else
                {
                    IsDataAvailable = true;
                }
                this.Songs = data;
                // Saved only on success, so the stored copy read at the top of the next load is
                // the last successful server result.
                await new MyMusicHelper().SaveMyPlaylist(data);
            }
            else
            {
                // On failure the stored copy decides the flags: with 2 stored playlists
                // SongsAvailable is false and IsDataAvailable true; with none, or a null copy,
                // SongsAvailable turns true and IsDataAvailable false.
                if (Songs != null && Songs.Items != null && Songs.Items.Count != 0)
                {
                    SongsAvailable = false;
                    IsDataAvailable = true;
                }
                else
                {
                    SongsAvailable = true;
                    IsDataAvailable = false;
                }
            }
        }

    }
}
