/*
 * Backs a search page. Typing arms a one-second dispatcher timer whose ticks send the query to the
 * search service and show the results, and picking a result opens its song list or plays it. The
 * SearchText setter runs the same command as Retry, so each edit either starts the timer or, on
 * empty text, clears the results and stops it. Results are cached per query text in searchData,
 * and searchContent records which texts the current timer run has handled. Init must run first,
 * because selection and loading both go through the stored page's dispatcher; ClearCache returns
 * everything to the empty state.
 */
using DataBaseManager;
using DataBaseManager.HelperClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using JalleVik.Api;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using JalleVik.Controls;
using JalleVik.Utility;

namespace JalleVik.ViewModel
{
    public class Search : IviewModel
    {
        /// <summary>
        /// Query texts the timer has handled since it was last reset; a text found here a second
        /// time is the signal to stop ticking.
        /// </summary>
        List<string> searchContent = new List<string>();
        private RelayCommand retryButton_Command;

        public RelayCommand RetryButton_Command
        {
            get
            {
                if (retryButton_Command == null)
                {
                    // The content area is collapsed first, so a stale no-results panel never shows
                    // for new text. Whitespace-only text matches neither branch and changes
                    // nothing else. While a timer is running no second one is made; the running
                    // one reads the latest SearchText on its next tick.
                    retryButton_Command = new RelayCommand(async obj =>
                    {
                        ContentVisibility = Windows.UI.Xaml.Visibility.Collapsed;

                        if (!string.IsNullOrEmpty(SearchText))
                        {
                            if (!string.IsNullOrEmpty(SearchText.Trim()) && Timer == null)
                            {
                                BottomTextVisibility = Windows.UI.Xaml.Visibility.Collapsed;
                                Timer = new DispatcherTimer();
                                Timer.Interval = new TimeSpan(0, 0, 1);
                                Timer.Tick += timer_Tick;
                                Timer.Start();
                            }

                        }
                        else
                        {
                            // Null or empty text drops the results and, if a timer runs, forgets
                            // the handled texts and stops it, so the next typing starts a fresh
                            // run.
                            Items = null;
                            if (Timer != null)
                            {
                                SearchContent = new List<string>();
                                Timer.Stop();
                                Timer = null;
                            }
                        }
                    }
                    );
                }

                return retryButton_Command;
            }
            set { retryButton_Command = value; }
        }
        
        public List<string> SearchContent
        {
            get
            {
                return searchContent;
            }

            set
            {
                searchContent = value;
                RaisePropertyChanged("SearchContent");
            }
        }
        /// <summary>
        /// Set by Init; its dispatcher runs the navigation and the search, so bound properties
        /// change on the UI thread.
        /// </summary>
        public Page _page;
        bool isDownloadHit = false;
        public DispatcherTimer Timer
        {
            get
            {
                return timer;
            }

            set
            {
                timer = value;
            }
        }

        private DispatcherTimer timer;
        private ModSearchListItem selectedItem;
        private ModSearch items;
        private string searchText;
        
        public ModSearchListItem SelectedItem
        {
            get
            {
                return selectedItem;
            }

            set
            {
                selectedItem = value;
                RaisePropertyChanged("SelectedItem");

                // A null value only clears the list selection. A real item is routed by its
                // lower-cased Type: for example "Album" opens the song list labelled ALBUM, and an
                // unknown type gets an empty label.
                if (value != null)
                {
                    _page.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, async () =>
                    {
                        switch (value.Type.ToLower())
                        {
                            case "artist":
                                navigationHelper.GoSongList(selectedItem.Id, selectedItem.Type, selectedItem.Title, "ARTIST");
                                break;
                            case "album":
                                navigationHelper.GoSongList(selectedItem.Id, selectedItem.Type, selectedItem.Title, "ALBUM");
                                break;
                            case "playlist":
                                navigationHelper.GoSongList(selectedItem.Id, selectedItem.Type, selectedItem.Title, "PLAYLIST");
                                break;
                            case "mood":
                                navigationHelper.GoSongList(selectedItem.Id, selectedItem.Type, selectedItem.Title, "MOOD");
                                break;
                            case "song":
                                // The song is fetched first and played only when data came back
                                // without an error; otherwise nothing happens.
                                ItemData song = await new ContentHelper().getSong(selectedItem.Id);
                                if (song != null && !song.hasError)
                                    navigationHelper.PlaySong(song.Id);
                                break;
                            default:
                                navigationHelper.GoSongList(selectedItem.Id, selectedItem.Type, selectedItem.Title, "");
                                break;

                        }
                        // This re-enters the setter with null, which raises the clear-selection
                        // page event again.
                        SelectedItem = null;
                    });
                    // The RunAsync above is not awaited, so this is logged right after the
                    // navigation is queued, with the captured item and the current search text.
                    AnalyticHelper.SetSearchItemClicked("SEARCH_RESULT", value.Type, searchText, value.Id);
                }
                // Raised on every set, null included, asking the page to clear its selected index.
                RaisePageEvent(new KeyValuePair<string, Object>("CLEAR-SELECTED-INDEX", null));

            }
        }

        private Visibility _isloading = Windows.UI.Xaml.Visibility.Collapsed;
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

        public ModSearch Items
        {
            get
            {
                return items;
            }

            set
            {
                items = value;
                RaisePropertyChanged("Items");
            }
        }

        private Visibility contentVisibility = Windows.UI.Xaml.Visibility.Collapsed;
        public Visibility ContentVisibility
        {
            get
            {
                return contentVisibility;
            }
            set
            {
                contentVisibility = value;
                RaisePropertyChanged("ContentVisibility");
            }
        }

        private Visibility bottomTextVisibility = Windows.UI.Xaml.Visibility.Visible;
        public Visibility BottomTextVisibility
        {
            get
            {
                return bottomTextVisibility;
            }
            set
            {
                bottomTextVisibility = value;
                RaisePropertyChanged("BottomTextVisibility");
            }
        }
        public string SearchText
        {
            get
            {
                return searchText;
            }

            set
            {
                // Each edit of the text starts the timer, or clears the results when it is empty,
                // as Retry does.
                searchText = value;
                RaisePropertyChanged("SearchText");
                RetryButton_Command.Execute(null);
            }
        }
        async void timer_Tick(object sender, object e)
        {
            try
            {


                // Ticks are skipped while a search is loading. A text not yet in SearchContent is
                // recorded and searched, from the cache if possible, and the timer keeps running.
                // On a later tick the same text is found in the list; it is shown again from the
                // cache, or requested again if it was not cached, and the timer stops. For
                // example, typing "rock" gives tick 1 a request and tick 2 the cached result, then
                // the timer stops.
                if (Isloading != Windows.UI.Xaml.Visibility.Visible && searchContent != null)
                {
                    if (SearchContent.Contains(SearchText))
                    {
                        if (searchData != null && searchData.ContainsKey(SearchText))
                        {
                            Items = searchData[SearchText];
                        }
                        else
                        {
                            await loadsearch(SearchText);
                        }
                        if (Timer != null)
                        {
                            Timer.Stop();
                            Timer = null;
                        }
                    }
                    else
                    {
                        SearchContent.Add(SearchText);
                        if (this.searchData != null && this.searchData.ContainsKey(SearchText))
                        {
                            Items = this.searchData[SearchText];
                        }
                        else
                        {
                            await loadsearch(SearchText);
                        }
                    }
                }

                // A null search text ends the run: the handled list is reset and the timer
                // stopped.
                if (searchText == null && Timer != null)
                {
                    SearchContent = new List<string>();
                    Timer.Stop();
                    Timer = null;
                }
            }

            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Logs the search and marks the screen as the result screen, then makes every UI change
        /// and the request on the page's dispatcher. The dispatched async lambda returns to
        /// RunAsync at its first await, so callers go on with Isloading already Visible while the
        /// request is still pending.
        /// </summary>
        public async Task loadsearch(string text)
        {
            try
            {

                AnalyticHelper.SetItemSearch(text);

                AppSetting.ScreenId = "SEARCH_RESULT";
                AnalyticHelper.SetScreenClosed();

             
                   await _page.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, async () =>
                        {
                            Isloading = Windows.UI.Xaml.Visibility.Visible;
                            // Old results are cleared so they do not stay on screen during the
                            // request.
                            Items = null;
                            ModSearch result = await new JalleVik.Api.MethodClass.Search().getUnisearch(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, AppSetting.UserLanguage, text, "false", "", new System.Threading.CancellationTokenSource());

                            if (result.ResponseStatus)
                            {
                                if (result.SearchData.Count > 0)
                                {
                                    // If the box was emptied while the request ran, the results
                                    // are not shown, but they are still cached below.
                                    if (!string.IsNullOrEmpty(SearchText))
                                    {
                                        Items = result;
                                    }
                                    // Only successful, non-empty responses are cached, keyed by
                                    // the query text that was sent, whatever the box reads now.
                                    // Empty and failed searches are requested again next time.
                                    if (!searchData.ContainsKey(text))
                                    {
                                        searchData.Add(text, result);
                                    }
                                }
                                else
                                {

                                    // A successful but empty response shows the content area; the
                                    // command collapses it again on the next edit.
                                    ContentVisibility = Windows.UI.Xaml.Visibility.Visible;
                                }
                            }
                            else if (result.Error != null)
                            {
                                // A failed response with an error message clears the results and
                                // shows that message in an info alert.
                                Items = null;

                                new AlertPop(result.Error, AlertType.Info); 
                                await System.Threading.Tasks.Task.Delay(100);

                            }
                            else if (result.SearchData.Count == 0)
                            {
                                // Reached only when the response failed without an error message;
                                // if it also has no data, the content area is shown.
                                ContentVisibility = Windows.UI.Xaml.Visibility.Visible;
                            }

                            // Cleared on each path that completes, so later ticks may search
                            // again.
                            Isloading = Windows.UI.Xaml.Visibility.Collapsed;
                        });
              

            }
            catch (Exception ex)
            {
                
            }
        }
        /// <summary>
        /// Must run before any selection or search, since both use _page.
        /// </summary>
        public override void Init(Page page)
        {
            Initialize(page);
            _page = page;
            // Required keeps this page instance, and with it the bound search state, when the user
            // navigates away and back.
            _page.NavigationCacheMode = NavigationCacheMode.Required;
            navigationHelper.LoadState += this.navigationHelper_LoadState;
            navigationHelper.SaveState += this.navigationHelper_SaveState;
        }
        public override void ClearCache()
        {
            // Nothing is reset in the designer, and outside it only when the navigation helper
            // allows it.
            if (isInDesignMode)
                return;

            if (navigationHelper.CanClearCache)
            {
                Items = null;
                // Setting null through the property raises the clear-selection event.
                SelectedItem = null;
                // The field is set directly, not through SearchText, so the command does not run;
                // the timer is stopped by hand below.
                searchText = null;
                SearchContent = new List<string>();
                if (Timer != null)
                {
                    Timer.Stop();
                    Timer = null;
                }
                // Drops every cached result, so each query is requested again afterwards.
                searchData = new Dictionary<string, ModSearch>();
                ContentVisibility = Windows.UI.Xaml.Visibility.Collapsed;
                BottomTextVisibility = Windows.UI.Xaml.Visibility.Visible;
            }

        }
        /// <summary>
        /// Result cache keyed by exact query text; loadsearch fills it and ClearCache replaces it
        /// with an empty one.
        /// </summary>
        public Dictionary<string, ModSearch> searchData = new Dictionary<string, ModSearch>();
        /// <summary>
        /// On leaving the page, records the search screen as closed for analytics and calls
        /// Distroy.
        /// </summary>
        private void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            AppSetting.ScreenId = "SEARCH";
            AnalyticHelper.SetScreenClosed();
            Distroy();
        }

        /// <summary>
        /// On arrival, records the search screen as open for analytics.
        /// </summary>
        private void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            AppSetting.ScreenId = "SEARCH";
            AnalyticHelper.SetScreenOpen();
        }

    }
}
