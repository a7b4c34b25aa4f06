using System;
using System.Collections.Generic;
using DataBaseManager.HelperClass;
using JalleVik.Api.DataClass;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace JalleVik.Utility
{
    public delegate void LoadStateEventHandler(object sender, LoadStateEventArgs e);
    public delegate void SaveStateEventHandler(object sender, SaveStateEventArgs e);

    /// <summary>
    /// Raised when a page is shown; NavigationParameter is what the page was navigated with.
    /// </summary>
    public class LoadStateEventArgs : EventArgs
    {
        public LoadStateEventArgs(object navigationParameter)
        {
            NavigationParameter = navigationParameter;
        }

        public object NavigationParameter { get; private set; }
    }

    /// <summary>
    /// Raised when a page is left.
    /// </summary>
    public class SaveStateEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Raises LoadState and SaveState for one page, and opens the app's screens. Each view model
    /// holds one for its page; App.CurrentNavigationHelper holds one for the shell's baseFrame.
    /// Either way the screens open in the frame under the shell header, and the play methods hand
    /// their action to App.ExecutePlayerAction.
    /// </summary>
    public class NavigationHelper
    {
        private readonly Frame frame;

        public NavigationHelper(Page page)
        {
            Page = page;
        }

        public NavigationHelper(Frame frame)
        {
            this.frame = frame;
        }

        public event LoadStateEventHandler LoadState;
        public event SaveStateEventHandler SaveState;

        public Page Page { get; private set; }

        /// <summary>
        /// The page's frame is read when needed, because a page gets it only once it is navigated
        /// to.
        /// </summary>
        public Frame Frame
        {
            get { return frame ?? Page.Frame; }
        }

        /// <summary>
        /// True while the page is being left by going back: it leaves the back stack then, so its
        /// view model may drop what it loaded. A page left forward stays on the stack and keeps it.
        /// </summary>
        public bool CanClearCache { get; private set; }

        public void OnNavigatedTo(NavigationEventArgs e)
        {
            CanClearCache = false;
            if (LoadState != null)
                LoadState(this, new LoadStateEventArgs(e.Parameter));
        }

        public void OnNavigatedFrom(NavigationEventArgs e)
        {
            CanClearCache = e.NavigationMode == NavigationMode.Back;
            if (SaveState != null)
                SaveState(this, new SaveStateEventArgs());
        }

        void Show(Type page, object parameter)
        {
            Frame.Navigate(page, parameter);
        }

        public void GoBack()
        {
            if (Frame.CanGoBack)
                Frame.GoBack();
        }

        public void clearBackStack()
        {
            Frame.BackStack.Clear();
        }

        public void GoRegister()
        {
            Show(typeof(Views.Register), AppSetting.UserProfile);
        }

        public void GotoWebView(PrameterHelperWebView parameter)
        {
            Show(typeof(Views.CommonWebView), parameter);
        }

        public void GoSongInfo(ItemData song)
        {
            Show(typeof(Views.SongInfo), song);
        }

        /// <summary>
        /// source names the screen the list is opened from; the list page is not given it.
        /// </summary>
        public void GoSongList(string id, string type, string title, string source)
        {
            Show(typeof(Views.SongList), new PrameterHelperGoSongList() { Id = id, Type = type, Title = title });
        }

        public void GoAlbumList(string id, string type, string title, string image)
        {
            Show(typeof(Views.AlbumList), new PrameterHelperGoAlbumList() { Id = id, Type = type, Title = title, Image = image });
        }

        /// <summary>
        /// fresh true makes the dashboard load its data again.
        /// </summary>
        public void GoDashBoard(bool fresh)
        {
            Show(typeof(Views.Dashboard), fresh);
        }

        public void GoHome()
        {
            GoDashBoard(false);
        }

        public void GoProfile(ProfileData profile)
        {
            Show(typeof(Views.CreateProfile), profile);
        }

        public void GoVerification(ProfileData profile)
        {
            Show(typeof(Views.Verification), profile);
        }

        public void GotoSetting(ProfileData profile)
        {
            Show(typeof(Views.Settings), profile);
        }

        public void GotoMusicPreference(ProfileData profile)
        {
            Show(typeof(Views.MySettings.MusicPreference), profile);
        }

        public void GotoAppSettings(ProfileData profile)
        {
            Show(typeof(Views.MySettings.AppSettings), profile);
        }

        public void GotoSupport()
        {
            Show(typeof(Views.MySettings.Support), null);
        }

        public void GotoMyAccount()
        {
            Show(typeof(Views.MyAccount), null);
        }

        public void GotoMyAccountPromoCode()
        {
            Show(typeof(Views.MyAccountPromoCode), null);
        }

        public void GotoMyMuisc()
        {
            Show(typeof(Views.MyMusic.MyMusic), null);
        }

        public void GotoMyMuiscCollection(string id, string type, string title, string lastUpdated, int total)
        {
            Show(typeof(Views.MyMusic.MusicCollectons), new PrameterHelperGoSongList() { Id = id, Type = type, Title = title, lastmodified = lastUpdated, Total = total });
        }

        public void GotoLikeCollection(string id, string type, string title, string lastUpdated, int total)
        {
            Show(typeof(Views.MyMusic.LikeCollection), new PrameterHelperGoSongList() { Id = id, Type = type, Title = title, lastmodified = lastUpdated, Total = total });
        }

        public void GotoMyPurchaseList(string id, string type, string title, int total)
        {
            Show(typeof(Views.MyMusic.PurchaseList), new PrameterHelperGoSongList() { Id = id, Type = type, Title = title, Total = total });
        }

        public void GotoMyMuiscPlaylist(ItemData playlist)
        {
            Show(typeof(Views.MyMusic.MyPlaylists), playlist);
        }

        public void GotoMyMuiscJourney()
        {
            Show(typeof(Views.MyMusic.MyJourney), null);
        }

        /// <summary>
        /// query carries the search text in ContentLang, the result group in Id, Type and Subtype.
        /// </summary>
        public void GoSearchSongList(ItemData query)
        {
            Show(typeof(Views.SearchSongList), query);
        }

        public void GoSearchAlbumList(ItemData query)
        {
            Show(typeof(Views.SearchAlbumList), query);
        }

        /// <summary>
        /// Queues the song, or plays it at once when nothing is playing. A song that cannot be
        /// fetched (getSong gives null) is not sent.
        /// </summary>
        public async void PlaySong(string id)
        {
            ItemData song = await new ContentHelper().getSong(id);
            if (song != null)
                App.ExecutePlayerAction(this, new KeyValuePair<PlayActionType, object>(PlayActionType.PlaySong, song));
        }

        public async void PlaySongNow(string id)
        {
            ItemData song = await new ContentHelper().getSong(id);
            if (song != null)
                App.ExecutePlayerAction(this, new KeyValuePair<PlayActionType, object>(PlayActionType.PlaySongNow, song));
        }

        public void PlaySongs(List<string> ids)
        {
            App.ExecutePlayerAction(this, new KeyValuePair<PlayActionType, object>(PlayActionType.PlaySongs, ids));
        }

        public void RemoveSongFromQueue(string id)
        {
            App.ExecutePlayerAction(this, new KeyValuePair<PlayActionType, object>(PlayActionType.RemoveSong, id));
        }

        public void RemoveAllSongFromQueue()
        {
            App.ExecutePlayerAction(this, new KeyValuePair<PlayActionType, object>(PlayActionType.RemoveAllSong, null));
        }
    }
}
