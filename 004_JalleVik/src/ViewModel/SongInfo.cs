/*
 * Backs a song-details page. On LoadState with no cached Data, it takes the song passed in
 * navigation, shows its title, fetches the full record and exposes it with its medium image.
 * Tapping a category opens a song list for it. Init must run to hook LoadState and SaveState, and
 * ClearCache drops the cached song so the next visit fetches again.
 */
using DataBaseManager.HelperClass;
using System;
using Windows.Phone.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Imaging;
using JalleVik.Api;
using JalleVik.Api.DataClass;
using JalleVik.Utility;


namespace JalleVik.ViewModel
{
   /// <summary>
   /// Bindable song details; the base IviewModel provides navigationHelper, Initialize and Distroy.
   /// </summary>
   public class SongInfo : IviewModel
    {
        #region Private Member
        /// <summary>
        /// Taken from the loaded song's MediumImage; it keeps its last value if a fetch fails.
        /// </summary>
        private String imageUrl;
        private String title;
        private string selectedItem;
        private ItemData data;
        #endregion

        #region  Mathod
        public string ImageUrl
        {
            get { return imageUrl; }
            set
            {
                imageUrl = value;
                RaisePropertyChanged("ImageUrl");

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
        /// <summary>
        /// Initialize runs before the navigation events are subscribed.
        /// </summary>
        public override void Init(Page page)
        {
            Initialize(page);
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }
        Windows.UI.Xaml.Visibility _isloading = Visibility.Collapsed;
        public Windows.UI.Xaml.Visibility Isloading
        {
            get { return _isloading; }
            set
            {
                _isloading = value;
                RaisePropertyChanged("Isloading");
            }
        }
        #endregion

        #region SelecttionChange
        /// <summary>
        /// Any non-null value is cleared before notifying, so bindings always read null back and
        /// the selection never sticks.
        /// </summary>
        public string SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                if (value != null)
                {
                    selectedItem = null;
                }
                RaisePropertyChanged("SelectedItem");
            }
        }
        #endregion

        #region Data

        /// <summary>
        /// Null means no song is loaded; LoadState fetches only in that state.
        /// </summary>
        public ItemData Data
        {
            get { return data; }
            set
            {
                data = value;
                RaisePropertyChanged("Data");
            }
        }
        #endregion
        #region methods

        /// <summary>
        /// Marks the screen closed for analytics, then Distroy tears down the view model.
        /// </summary>
        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            AppSetting.ScreenId = "SONG_INFO";
            AnalyticHelper.SetScreenClosed();
            // LoadState attaches the back-button handler again on return.
            HardwareButtons.BackPressed -= HardwareButtons_BackPressed;
            Distroy();

        }

        /// <summary>
        /// Title is set from the navigation parameter before the fetch, so it shows while the
        /// loader is visible.
        /// </summary>
        async void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            AppSetting.ScreenId = "SONG_INFO";
            AnalyticHelper.SetScreenOpen();
            if (Data == null)
            {
                Isloading = Visibility.Visible;
                ItemData _data = e.NavigationParameter as ItemData;
                Title = _data.Title;
                ItemData itemdata = await new ContentHelper().getSong(_data.Id);
                ItemData data = itemdata;
                // A song without LastUpdated is fetched again with the extra flag. If that second
                // call returns null, the first result is kept. A failed first fetch leaves Data
                // null, so the next LoadState fetches again.
                if (data != null && data.LastUpdated == null)
                {
                    ItemData newdata = await new ContentHelper().getSong(_data.Id, true);
                    if (newdata != null)
                        data = newdata;
                }
                Data = data;
                if (Data != null)
                    ImageUrl = Data.MediumImage;
                Isloading = Visibility.Collapsed;
            }
            // Attached on every LoadState, including when the cached Data skips the fetch; SaveState
            // detaches it.
            HardwareButtons.BackPressed += HardwareButtons_BackPressed;
        }

        void HardwareButtons_BackPressed(object sender, Windows.Phone.UI.Input.BackPressedEventArgs e)
        {
        }
        /// <summary>
        /// Skipped in the designer or when the helper forbids clearing; otherwise it resets the
        /// song and title so the next LoadState fetches again.
        /// </summary>
        public override void ClearCache()
        {
            if (isInDesignMode)
                return;
            if (navigationHelper.CanClearCache)
            {
                Data = null;
                Title = null;
                Isloading = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Passes the tapped category's Id, Type and Title, with "SONG_INFO" (the ScreenId used
        /// here) as the source screen.
        /// </summary>
        public void selectionChanged(CategoryPropertyData tag) {
            navigationHelper.GoSongList(tag.Id, tag.Type, tag.Title, "SONG_INFO");
        
        }
        #endregion
    }
}
