/*
 * Drives the home screen of featured music sections. Init hooks the page's navigation helper.
 * LoadState decides whether to load or refresh, and loaddata reads the stored featured data,
 * refetching it when missing or stale, and publishes its sections through Media. The Language
 * field remembers the first selected content language at the last load, so a later non-fresh
 * return refreshes only when that selection changed or was emptied. Item taps arrive through
 * FeatureSelectedItem or SelectMusic_Command and section taps through ViewAll_Command; each either
 * starts a song or opens a list page.
 */
using DataBaseManager.HelperClass;
using DataBaseManager.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.Networking.PushNotifications;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using JalleVik.Utility;

namespace JalleVik.ViewModel
{
    public class Dashboard : IviewModel
    {
        /// <summary>
        /// Starts collapsed; only LoadState shows it, and only around a settings-driven reload.
        /// loaddata alone never changes it.
        /// </summary>
        private Visibility _isloading = Visibility.Collapsed;
        private string _collectionId;
        private FeaturedItem featureSelectedItem;
        /// <summary>
        /// First selected content language at the last load, or null. LoadState compares it with
        /// the current selection to detect a change. Its setter raises no change notification.
        /// </summary>
        private string language;
        private List<FeaturedSection> media;
        private RelayCommand viewAll_Command;
        private RelayCommand selectMusic_Command;

        public string CollectionId
        {
            get { return _collectionId; }
            set { _collectionId = value; RaisePropertyChanged("CollectionId"); }
        }
        public FeaturedItem FeatureSelectedItem
        {
            get { return featureSelectedItem; }
            // Selecting an item acts once and then clears itself. Assigning null at the end runs
            // this setter again, raising the change so the bound selection empties, and the null
            // check stops further recursion. Type is matched case-insensitively, so "Song" plays
            // at once. Any other type opens a song list with the type passed twice, and analytics
            // are recorded in both branches before navigating.
            set
            {
                featureSelectedItem = value;
                RaisePropertyChanged("FeatureSelectedItem");
                if ((object)value != null)
                {
                    this.RaisePageEvent(new KeyValuePair<string, object>("RESET-SELECTED-INDEX", null));
                    if (value.Type.ToLower() == "song")
                    {
                        AnalyticHelper.SetDownloadItemClicked("HOME", value.Type, CollectionId, value.Id);
                        this.navigationHelper.PlaySongNow(value.Id);
                    }
                    else
                    {
                        AnalyticHelper.SetDownloadItemClicked("HOME", value.Type, CollectionId, value.Id);
                        this.navigationHelper.GoSongList(value.Id, value.Type, value.Title, value.Type);
                    }
                    FeatureSelectedItem = null;
                }
            }
        }
        public Visibility Isloading
        {
            get { return _isloading; }
            set { _isloading = value; RaisePropertyChanged("Isloading"); }
        }
        public string Language
        {
            get { return language; }
            set { language = value; }
        }
        public FeatureData dashboard { get; set; }
        public List<FeaturedSection> Media
        {
            get { return media; }
            set { media = value; RaisePropertyChanged("Media"); }
        }

        public override void Init(Page page)
        {
            Initialize(page);
            // Required keeps this page and its view model, so a non-fresh LoadState (home from
            // another page) finds the loaded Media; ClearCache drops it when the page is left back.
            page.NavigationCacheMode = Windows.UI.Xaml.Navigation.NavigationCacheMode.Required;
            // LoadState drives loading; SaveState logs the screen closing and calls Distroy.
            navigationHelper.LoadState += navigationHelper_LoadState;
            navigationHelper.SaveState += navigationHelper_SaveState;
        }

        public override void ClearCache()
        {
            // Skipped in design mode, and also when the helper reports the cache cannot be
            // cleared.
            if (isInDesignMode) return;

            if (navigationHelper.CanClearCache)
            {
                Media = null;
                // With Language null, the next non-fresh LoadState takes its Language == null
                // branch, which reloads if any content language is selected.
                this.Language = null;
                this.Isloading = Visibility.Collapsed;

            }
        }

        void navigationHelper_SaveState(object sender, SaveStateEventArgs e)
        {
            // ScreenId is set to HOME before the closed-screen event is recorded.
            AppSetting.ScreenId = "HOME";
            AnalyticHelper.SetScreenClosed();
            Distroy();
        }

        async void navigationHelper_LoadState(object sender, LoadStateEventArgs e)
        {
            // NavigationParameter must be a boolean because it is cast directly. True always
            // loads; false reuses the cached Media unless the language selection changed.
            if ((bool)e.NavigationParameter)
            {
                await loaddata();
            }
            else
            {
                if (this.Language != null)
                {
                    // Load new Setting change
                    this.Isloading = Visibility.Visible;
                    // Example: Language "en" with selection ["hi", "en"] compares against "hi",
                    // differs, and refetches. With ["en"] nothing is reloaded and Isloading is
                    // only briefly Visible.
                    if (AppSetting.UserProfile.SelectedContentLangs.Count > 0 && this.Language != AppSetting.UserProfile.SelectedContentLangs[0])
                    {
                        this.Language = AppSetting.UserProfile.SelectedContentLangs[0];
                        this.Media = null;
                        await new ContentHelper().setDashboardData(true);
                        await loaddata();
                    }
                    else if (AppSetting.UserProfile.SelectedContentLangs.Count == 0)
                    {
                        // An emptied selection also forces a refetch, and Language becomes null so
                        // the next return takes the other branch.
                        this.Language = null;
                        this.Media = null;
                        await new ContentHelper().setDashboardData(true);
                        await loaddata();
                    }
                    this.Isloading = Visibility.Collapsed;
                }
                else if (this.Language == null)
                {
                    this.Isloading = Visibility.Visible;
                    // With no language recorded and none selected, nothing is loaded here.
                    if (AppSetting.UserProfile.SelectedContentLangs.Count > 0)
                    {
                        this.Language = AppSetting.UserProfile.SelectedContentLangs[0];
                        // Media is nulled before loaddata so that loaddata republishes the
                        // sections rather than comparing first section ids.
                        this.Media = null;
                        await new ContentHelper().setDashboardData(true);
                        await loaddata();
                    }
                    this.Isloading = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Registers the push channel when no WnsUrl is stored, records the language, then reads
        /// and publishes the featured sections. Exceptions in channel registration or in loading
        /// are swallowed, leaving Media as it was.
        /// </summary>
        public async Task loaddata()
        {
            if (string.IsNullOrEmpty(AppSetting.WnsUrl))
            {
                try
                {
                    // WnsUrl is stored before the profile post, so later loads skip this block
                    // even if the post throws.
                    AppSetting.WnsUrl = (await PushNotificationChannelManager.CreatePushNotificationChannelForApplicationAsync()).Uri;
                    var tokenResult = await new Account().postProfile(AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid,
                    AppSetting.WnsUrl, null, null, null, null, null, null, new System.Threading.CancellationTokenSource());
                }
                catch (Exception)
                {

                }
            }
            // With no selected language, Language keeps its previous value.
            if (AppSetting.UserProfile.SelectedContentLangs.Count > 0)
            {
                this.Language = AppSetting.UserProfile.SelectedContentLangs[0];
            }

            try
            {
                AppSetting.ScreenId = "HOME";
                AnalyticHelper.SetScreenOpen();

                Featured f = (await new AppSetting().GetFeatured());
                DateTime lastModified;
                // Data is fetched when none is stored or it has no timestamp, and refetched when it
                // is more than 24 hours old; either way the stored data is read again so the fresh
                // sections are shown. Example: a stamp 25 hours old gives TotalHours 25 > 24, so it
                // is refetched. A stamp that fails to parse is not refetched.
                if (f == null || string.IsNullOrEmpty(f.LastModified))
                {
                    await new ContentHelper().setDashboardData(true);
                    f = await new AppSetting().GetFeatured();
                }
                else if (DateTime.TryParse(f.LastModified, out lastModified) && DateTime.Now.Subtract(lastModified).TotalHours > 24)
                {
                    await new ContentHelper().setDashboardData(true);
                    f = await new AppSetting().GetFeatured();
                }
                // Media is replaced only when it is null or when the first section's Id differs.
                // An unchanged feed therefore keeps the existing list and raises no change
                // notification.
                if (media == null)
                {
                    this.Media = f.Sections;
                }
                else if (media.FirstOrDefault().Id != f.Sections.FirstOrDefault().Id)
                {
                    this.Media = f.Sections;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Created on first access and then reused. Routing checks SubType first and falls back to
        /// the first entry of ItemTypes. Artists and moods keep their SubType, charts are opened as
        /// "package", and playlists and album sections pass Type. A section whose Image contains
        /// cyvilio_noimg passes an empty image. Example: SubType "bsb_charts" with Id "c1" calls
        /// GoAlbumList("c1", "package", Title, image).
        /// </summary>
        public RelayCommand ViewAll_Command
        {
            get
            {
                if (viewAll_Command == null)
                {
                    viewAll_Command = new RelayCommand(async option => 
                    {
                        if (option != null)
                        {
                            var obj = option as FeaturedSection;
                            if (obj.SubType == "bsb_artists" || obj.SubType == "bsb_moods")
                            {
                                this.navigationHelper.GoAlbumList(obj.Id, obj.SubType, obj.Title, obj.Image.Contains("cyvilio_noimg") ? "" : obj.Image);
                            }
                            else if (obj.SubType == "bsb_charts")
                            {
                                this.navigationHelper.GoAlbumList(obj.Id, "package", obj.Title, obj.Image.Contains("cyvilio_noimg") ? "" : obj.Image);
                            }
                            else if (obj.SubType == "bsb_playlists")
                            {
                                this.navigationHelper.GoAlbumList(obj.Id, obj.Type, obj.Title, obj.Image.Contains("cyvilio_noimg") ? "" : obj.Image);
                            }
                            else if (obj.ItemTypes.FirstOrDefault().ToString().ToLower() == "song")
                            {
                                this.navigationHelper.GoSongList(obj.Id, obj.Type, obj.Title, "HOME");
                            }
                            else if (obj.ItemTypes.FirstOrDefault().ToString().ToLower() == "album")
                            {
                                this.navigationHelper.GoAlbumList(obj.Id, obj.Type, obj.Title, obj.Image.Contains("cyvilio_noimg") ? "" : obj.Image);
                            }
                            else
                            {
                                // Reached when neither SubType nor the first item type matches a
                                // known route.
                                await new MessageDialog("Content not match").ShowAsync();
                            }
                            // Logged after every handled section, including the "Content not
                            // match" case, with the section Id as collection and SEE_ALL as item.
                            AnalyticHelper.SetDownloadItemClicked("HOME", "", obj.Id, "SEE_ALL");
                            obj = null;
                        }
                    });
                }
                return viewAll_Command;
            }
            set
            {
                viewAll_Command = value;
            }
        }

        /// <summary>
        /// Same routing as the FeatureSelectedItem setter. Unlike that setter, it records no
        /// analytics and passes "HOME" rather than the item type as the last song-list argument.
        /// </summary>
        public RelayCommand SelectMusic_Command
        {
            get
            {
                if (selectMusic_Command == null)
                {
                    selectMusic_Command = new RelayCommand(option =>
                    {
                        if (option != null)
                        {
                                this.RaisePageEvent(new KeyValuePair<string, object>("RESET-SELECTED-INDEX", null));
                                var obj = option as FeaturedItem;
                                if (obj.Type.ToLower() == "song")
                                {
                                    this.navigationHelper.PlaySongNow(obj.Id);
                                }
                                else
                                {
                                    this.navigationHelper.GoSongList(obj.Id, obj.Type, obj.Title, "HOME");
                                }
                            }
                        });
                }
                return selectMusic_Command;
            }
            set
            {
                selectMusic_Command = value;
            }
        }
    }
}
