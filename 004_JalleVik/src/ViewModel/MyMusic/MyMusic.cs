/*
 * Backs the root My Music screen by loading a category list into Items, tracking a loading flag
 * and a SongsAvailable flag, and routing a picked category to its own page. Each LoadState sets
 * the screen id, logs a screen-open event and calls loaddata when nothing is loaded yet or when
 * the current page type sits in the JalleVik.Views.MyMusic namespace. loaddata awaits the server
 * list first, then reads the stored copy and shows it. When the server result's ResponseStatus is
 * true, it swaps in that result and stores it. Init must run first, since it attaches the
 * LoadState and SaveState handlers.
 */
using System;
using System.Collections.Generic;
using JalleVik.Api;
using JalleVik.Utility;
using Windows.UI.Xaml.Navigation;
using JalleVik.Api.MethodClass;
using JalleVik.Api.DataClass;
using DataBaseManager.HelperClass;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using JalleVik.Views.MyMusic;

namespace JalleVik.ViewModel.MyMusic
{
    public class MyMusic : IviewModel
    {
        private ItemData selectedItem;

        public ItemData SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;

                if (value != null)
                {

                    // The Id picks both the destination and the analytics labels, and an Id
                    // outside these five cases navigates nowhere but still clears the list
                    // selection below. For example, Id "favorites" logs favorites_package with
                    // LIKED_ITEMS and opens the liked collection, passing LastUpdated as text, or
                    // an empty string when it is null.
                    switch (value.Id)
                    {
                        case "rentals":

                            AnalyticHelper.SetItemClicked("MY_MUSIC", "bought_songs", null, "SONG_PURCHASE");
                            navigationHelper.GotoMyMuiscCollection(value.Id, value.Type, value.Title, value.LastUpdated != null ? value.LastUpdated.ToString() : "", value.Total);

                            break;

                        case "downloads":
                            AnalyticHelper.SetItemClicked("MY_MUSIC", "rented_songs", null, "OFFLINE_SONGS");
                            navigationHelper.GotoMyPurchaseList(value.Id, value.Type, value.Title, value.Total);
                            break;

                        case "favorites":
                            AnalyticHelper.SetItemClicked("MY_MUSIC", "favorites_package", null, "LIKED_ITEMS");
                            navigationHelper.GotoLikeCollection(value.Id, value.Type, value.Title, value.LastUpdated != null ? value.LastUpdated.ToString() : "", value.Total);
                            break;

                        case "user_playlist":
                            AnalyticHelper.SetItemClicked("MY_MUSIC", "user_playlists", null, "PLAYLISTS");
                            navigationHelper.GotoMyMuiscPlaylist(value);

                            break;

                        case "journey":
                            AnalyticHelper.SetItemClicked("MY_MUSIC", "item_collection", null, "journey");
                            navigationHelper.GotoMyMuiscJourney();

                            break;
                    }
                    // Raised only for a non-null pick, so the page can reset the list's selected
                    // index and the same category can be tapped again; setting null, as ClearCache
                    // does, skips both navigation and this event.
                    RaisePageEvent(new KeyValuePair<string, object>("CLEAR-SELECTED-INDEX", null));

                }

                RaisePropertyChanged("SelectedItem");
            }
        }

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
        private bool songsAvailable;

        public bool SongsAvailable
        {
            get { return songsAvailable; }
            set { songsAvailable = value; RaisePropertyChanged("SongsAvailable"); }
        }


        private RelayCommand retryButton_Command;
        public RelayCommand RetryButton_Command
        {
            get
            {
                if (retryButton_Command == null)
                {
                    // Built once on first read; loaddata is async void, so running the command
                    // returns before the reload finishes.
                    retryButton_Command = new RelayCommand(async (obj) =>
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
            if (isInDesignMode) return;
            // The reset happens only when the navigation helper allows it; afterwards the next
            // LoadState sees Items as null and fetches again.
            if (navigationHelper.CanClearCache == true)
            {
                Items = null;
                SelectedItem = null;
                Isloading = Visibility.Collapsed;
                SongsAvailable = false;
            }

        }



        public override void Init(Page page)
        {
            Initialize(page);
            // Each Init call adds another pair of handlers, so calling it twice on one instance
            // runs every load and save handler twice.
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }
        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            AppSetting.ScreenId = "MY_MUSIC";
            AnalyticHelper.SetScreenClosed();
        }

        /// <summary>
        /// Data is fetched when nothing is loaded yet, or reloaded when the current page type lives
        /// in the JalleVik.Views.MyMusic namespace.
        /// </summary>
        async void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            AppSetting.ScreenId = "MY_MUSIC";
            AnalyticHelper.SetScreenOpen();
            if (this.Items == null)
            {
                loaddata();
            }
            else if ((sender as NavigationHelper).Page.Frame.CurrentSourcePageType.Namespace == "JalleVik.Views.MyMusic")
            {
                // Items is cleared first so bindings drop the old list while the reload runs.
                this.Items = null;
                loaddata();
            }

        }







        private ItemData items;

        public ItemData Items
        {
            get { return items; }
            set { items = value; RaisePropertyChanged("Items"); }
        }

        public async void loaddata()
        {
            this.Isloading = Visibility.Visible;
            ItemData data = await new UserContent().getMyMusic(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, AppSetting.UserLanguage, new System.Threading.CancellationTokenSource());
            // The stored copy is read only after the server call returns, so it is shown briefly
            // before a successful result replaces it, and it stays in place when the call fails.
            ItemData dataValue = await new MyMusicHelper().GetRootCategory();
            this.Items = dataValue;
            if (data.ResponseStatus)
            {


                this.Items = data;
                this.SongsAvailable = false;
                await new MyMusicHelper().SaveRootCategory(data);

                this.Isloading = Visibility.Collapsed;
            }
            else
            {
                // On failure SongsAvailable turns true only when the stored copy exists and holds
                // zero items; a null copy or a null Items list leaves it unchanged, and a stored
                // list of 4 items leaves it false.
                if (this.Items != null && this.Items.Items != null)
                {
                    if (this.Items.Items.Count == 0)
                    {
                        SongsAvailable = true;
                    }
                }
                this.Isloading = Visibility.Collapsed;
            }

        }
    }
}
