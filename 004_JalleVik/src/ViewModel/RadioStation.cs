using System;
using System.Collections.Generic;
using System.Linq;
using DataBaseManager.HelperClass;
using JalleVik.Api.DataClass;
using JalleVik.Controls;
using JalleVik.Utility;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace JalleVik.ViewModel
{
    /// <summary>
    /// View model for the radio stations. It pages the stations in through
    /// ViewAllRadioByFilterSource; a tapped station's songs become the radio list the background
    /// task plays from its first song (RadioHelper's list, "UpdateAndPlayRadio"), in RADIO mode.
    /// </summary>
    public class RadioStation : IviewModel
    {
        public Page _page;
        IncrementalLoadingCollection<ViewAllRadioByFilterSource, ItemData> data;
        ItemData selectedItem;
        string imageUrl;
        Visibility contentVisibility = Visibility.Collapsed;
        Visibility _isloading = Visibility.Collapsed;
        RelayCommand retryButton_Command;

        public IncrementalLoadingCollection<ViewAllRadioByFilterSource, ItemData> Data
        {
            get { return data; }
            set { data = value; RaisePropertyChanged("Data"); }
        }

        /// <summary>
        /// A tapped station starts playing; the selection is then cleared so the same station can
        /// be tapped again.
        /// </summary>
        public ItemData SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                if (value != null)
                {
                    PlayRadio(value);
                    selectedItem = null;
                }
                RaisePageEvent(new KeyValuePair<string, object>("CLEAR-SELECTED-INDEX", null));
                RaisePropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// The image of the first page's response, shown over the list.
        /// </summary>
        public string ImageUrl
        {
            get { return imageUrl; }
            set { imageUrl = value; RaisePropertyChanged("ImageUrl"); }
        }

        /// <summary>
        /// Visible when no station could be loaded, with the retry button.
        /// </summary>
        public Visibility ContentVisibility
        {
            get { return contentVisibility; }
            set { contentVisibility = value; RaisePropertyChanged("ContentVisibility"); }
        }

        public Visibility Isloading
        {
            get { return _isloading; }
            set { _isloading = value; RaisePropertyChanged("Isloading"); }
        }

        public RelayCommand RetryButton_Command
        {
            get { return retryButton_Command ?? (retryButton_Command = new RelayCommand(obj => loaddata())); }
            set { retryButton_Command = value; }
        }

        public override void Init(Page page)
        {
            Initialize(page);
            _page = page;
            _page.NavigationCacheMode = NavigationCacheMode.Required;
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }

        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            AppSetting.ScreenId = AnalyticHelper.RADIO;
            AnalyticHelper.SetScreenClosed();
            Distroy();
        }

        void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            AppSetting.ScreenId = AnalyticHelper.RADIO;
            AnalyticHelper.SetScreenOpen();
            if (Data == null)
                loaddata();
        }

        /// <summary>
        /// Replaces the list, so Retry starts again from the first page.
        /// </summary>
        public void loaddata()
        {
            ContentVisibility = Visibility.Collapsed;
            Data = new IncrementalLoadingCollection<ViewAllRadioByFilterSource, ItemData>(Token, null, 20, null, null,
                async (s, d) => await _page.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    var response = d as ItemData;
                    if (response != null && !string.IsNullOrEmpty(response.LargeImage))
                        ImageUrl = response.LargeImage;
                    ContentVisibility = Data.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
                }), async (o, i) => await _page.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => Isloading = i ? Visibility.Visible : Visibility.Collapsed));
        }

        /// <summary>
        /// Fetches the station's songs, keeps each for the background task (song file and
        /// database), stores their ids as the radio list and asks the player to play it. A station
        /// whose songs cannot be had plays nothing and says so.
        /// </summary>
        async void PlayRadio(ItemData radio)
        {
            Isloading = Visibility.Visible;
            ItemData songs = await new ContentHelper().getRadioSongs(radio);
            Isloading = Visibility.Collapsed;
            if (songs.hasError || songs.Items == null || songs.Items.Count == 0)
            {
                new AlertPop(ResourceLoader.GetForCurrentView("Resources").GetString("no_internet_msg"), AlertType.Info);
                return;
            }
            new ContentHelper().StoreSongs(songs.Items);
            await new RadioHelper().SaveAllList(songs.Items.Select(x => x.Id).ToList());
            AppSetting.PlayerMode = "RADIO";
            // The value is the song the radio starts with, which the shell prepares in radio mode.
            App.ExecutePlayerAction(this, new KeyValuePair<PlayActionType, object>(PlayActionType.PlayRadio, songs.Items[0].Id));
        }

        public override void ClearCache()
        {
            if (isInDesignMode) return;
            if (navigationHelper.CanClearCache)
            {
                Data = null;
                ContentVisibility = Visibility.Collapsed;
                Isloading = Visibility.Collapsed;
            }
        }
    }
}
