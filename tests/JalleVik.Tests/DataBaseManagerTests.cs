/*
 * Checks that the DataBaseManager helpers keep what they store. Each test starts from fresh app
 * data, writes through a helper and reads back, often after setting ApplicationData.LocalRoot
 * again so values come from storage rather than memory. The AppSetting test also uses Restart,
 * which resets AppSetting's private static fields by reflection. Values held in those fields then
 * look as they do at a new start, while stored ones survive. Other tests cover the generic key
 * store, the queue's order, trimming and shuffle, rents per collection with their downloaded
 * files, playlists, and contact details.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using DataBaseManager.HelperClass;
using DataBaseManager.Model;
using JalleVik.Api.DataClass;
using Windows.Storage;
using Windows.UI.Xaml;
using Xunit;

namespace JalleVik.Tests
{
    /// <summary>001's jobs: settings, the stored queue, rents, my music and the user's details.</summary>
    public class DataBaseManagerTests
    {
        /// <summary>A new process on the same phone: local data reloaded, AppSetting's statics as at start.</summary>
        static void Restart(string root)
        {
            ApplicationData.LocalRoot = root;
            var statics = BindingFlags.NonPublic | BindingFlags.Static;
            // The fields are found by their exact private names; if one is renamed, GetField
            // returns null and SetValue throws.
            typeof(AppSetting).GetField("_userProfile", statics).SetValue(null, null);
            typeof(AppSetting).GetField("_subscriptionData", statics).SetValue(null, null);
            typeof(AppSetting).GetField("_searchText", statics).SetValue(null, null);
            // Screen id and player mode get their start values; ScreenId then reads "HOME" after
            // the restart even though "SEARCH" was set.
            typeof(AppSetting).GetField("_screenId", statics).SetValue(null, "HOME");
            typeof(AppSetting).GetField("_PlayerMode", statics).SetValue(null, PlayerModeHelper.MUSIC);
        }

        [Fact]
        public async Task AppSettingsAndStoredDataOutliveARestart()
        {
            var root = TestSupport.FreshAppData();
            Restart(root);
            var setting = new AppSetting();
            // Defaults on empty storage: first run, no language, 240 for the push count, music
            // mode and no stored profile.
            Assert.True(setting.FirstTime);
            Assert.Equal("", AppSetting.UserLanguage);
            Assert.Equal("false", AppSetting.DownloadOverWifiOnly);
            Assert.Equal(240, AppSetting.AnalyticsPushCount);
            Assert.Equal(PlayerModeHelper.MUSIC, AppSetting.PlayerMode);
            Assert.Null(await AppSetting.GetUserProfile());

            setting.FirstTime = false;
            AppSetting.UserLanguage = "hi";
            AppSetting.WnsUrl = "https://push.example/channel/1";
            AppSetting.DownloadOverWifiOnly = "true";
            AppSetting.AnalyticsPushCount = 12;
            AppSetting.PlayerMode = PlayerModeHelper.RADIO;
            AppSetting.ScreenId = "SEARCH";
            // The profile and subscription are stored without being awaited, so the test polls
            // until both can be read back.
            AppSetting.UserProfile = new ProfileData { Uid = "u1", Token = "t1", SelectedContentLangs = new List<string> { "hi" } };
            AppSetting.SubscriptionData = new SubscriptionData { Status = "ACTIVE", DaysToExpire = 3 };
            Assert.True(await AppSetting.SaveSubscriptionDataPackList(new SubscriptionDataPackList
            {
                LastUpdated = "7",
                DataItems = new List<SubscriptionDataPack> { new SubscriptionDataPack { Title = "Monthly", Price = 99 } }
            }));
            Assert.True(await setting.SaveFeatured(new Featured
            {
                LastModified = "9",
                Sections = new List<FeaturedSection> { new FeaturedSection {
                    Id = "s1", Title = "top albums", ShowHeroImage = Visibility.Collapsed, HeroMargin = new Thickness(0, 200, 0, 0),
                    Items = new List<FeaturedItem> { new FeaturedItem { Index = 0, Id = "a1", Type = "ALBUM", Total = 12 } } } }
            }));
            Assert.True(await TestSupport.Eventually(async () => await AppSetting.GetUserProfile() != null && await AppSetting.GetSubscription() != null));

            Restart(root);
            // After Restart the property is null because its static field was cleared, yet
            // GetUserProfile still reads the stored profile.
            Assert.Null(AppSetting.UserProfile);
            Assert.False(new AppSetting().FirstTime);
            Assert.Equal("hi", AppSetting.UserLanguage);
            Assert.Equal("https://push.example/channel/1", AppSetting.WnsUrl);
            Assert.Equal("true", AppSetting.DownloadOverWifiOnly);
            Assert.Equal(12, AppSetting.AnalyticsPushCount);
            // Radio mode survives even though Restart reset the static field to MUSIC, so the
            // getter reads the stored value.
            Assert.Equal(PlayerModeHelper.RADIO, AppSetting.PlayerMode);
            Assert.Equal("HOME", AppSetting.ScreenId);
            var profile = await AppSetting.GetUserProfile();
            Assert.Equal("t1", profile.Token);
            Assert.Equal(new[] { "hi" }, profile.SelectedContentLangs);
            Assert.Equal(3, (await AppSetting.GetSubscription()).DaysToExpire);
            Assert.Equal(99, (await AppSetting.GetSubscriptionDataPackList()).DataItems.Single().Price);
            var section = (await new AppSetting().GetFeatured()).Sections.Single();
            Assert.Equal(Visibility.Collapsed, section.ShowHeroImage);
            // HeroMargin is read through Value, and its top of 200 comes back from storage.
            Assert.Equal(200, section.HeroMargin.Value.Top);
            Assert.Equal(12, section.Items.Single().Total);

            // Back to music after the restart: the stored radio mode must not stay.
            AppSetting.PlayerMode = PlayerModeHelper.MUSIC;
            Assert.Equal(PlayerModeHelper.MUSIC, AppSetting.PlayerMode);
            // Deleting returns true, and the featured data then reads as null.
            Assert.True(await new AppSetting().DeleteFeatured());
            Assert.Null(await new AppSetting().GetFeatured());
        }

        [Fact]
        public async Task SettingHelperSavesLoadsAndDeletesUnderAKey()
        {
            TestSupport.FreshAppData();
            var helper = new SettingHelper<List<string>>();
            await helper.SaveAsync("recent", new List<string> { "a", "b" });
            Assert.Equal(new[] { "a", "b" }, await helper.LoadAsync("recent"));
            // A key never saved loads as null rather than throwing.
            Assert.Null(await helper.LoadAsync("other"));

            await helper.DeleteAsync("recent");
            Assert.Null(await helper.LoadAsync("recent"));
            // Deleting a key that is already gone throws FileNotFoundException, unlike loading it.
            await Assert.ThrowsAsync<FileNotFoundException>(() => helper.DeleteAsync("recent"));
        }

        [Fact]
        public async Task TracksHelperKeepsPreferencesAndTheStoredQueue()
        {
            TestSupport.FreshAppData();
            var tracks = new TracksHelper();
            // Defaults on empty storage: repeat All, shuffle off, mobile network.
            Assert.Equal(SongRepeatMode.All, tracks.SongRepeat);
            Assert.Equal(SongShuffleMode.Off, tracks.SongShuffle);
            Assert.Equal(NetworkMode.Mobile, tracks.Network);
            tracks.SongRepeat = SongRepeatMode.One;
            tracks.SetNetworkMode(NetworkMode.Wifi);
            // Setting the root to itself makes the next reads come from what was stored.
            ApplicationData.LocalRoot = ApplicationData.LocalRoot;
            Assert.Equal(SongRepeatMode.One, tracks.SongRepeat);
            Assert.Equal(NetworkMode.Wifi, tracks.Network);

            // Insert adds the id at the end of the given list and drops an earlier copy: a, b, a
            // leaves b, a.
            await tracks.Insert("a", await tracks.GetAllList());
            await tracks.Insert("b", await tracks.GetAllList());
            await tracks.Insert("a", await tracks.GetAllList());
            Assert.Equal(new[] { "b", "a" }, await tracks.GetAllList());

            // 305 songs plus "new" make 306; only the last 301 are kept, so t0 to t4 are dropped,
            // t5 is first and "new" is at index 300.
            await tracks.Insert("new", Enumerable.Range(0, 305).Select(i => "t" + i).ToList());
            var stored = await tracks.GetAllList();
            Assert.Equal(301, stored.Count);
            Assert.Equal("t5", stored[0]);
            Assert.Equal("new", stored[300]);
            // Shuffle off: the randomized copy keeps the queue's order.
            Assert.Equal(stored, await tracks.GetRandomized());

            await tracks.SetSongSuffle(SongShuffleMode.On);
            // With shuffle on, RemoveSong returns the new shuffled copy: the same 300 songs as the
            // queue, in another order.
            var shuffled = await tracks.RemoveSong("t5");
            Assert.Equal(300, (await tracks.GetAllList()).Count);
            Assert.DoesNotContain("t5", await tracks.GetAllList());
            Assert.Equal(shuffled, await tracks.GetRandomized());
            Assert.NotEqual(await tracks.GetAllList(), await tracks.GetRandomized());
            Assert.Equal((await tracks.GetAllList()).OrderBy(x => x), (await tracks.GetRandomized()).OrderBy(x => x));

            // Clear empties both the queue and its shuffled copy.
            Assert.True(await tracks.Clear());
            Assert.Empty(await tracks.GetAllList());
            Assert.Empty(await tracks.GetRandomized());
        }

        [Fact]
        public async Task RentIdsKeepRentsPerCollectionAndFindDownloadedSongs()
        {
            var root = TestSupport.FreshAppData();
            var rents = new RentIds();
            await rents.LoadRents();
            Assert.Empty(rents.Rents("42", "album"));
            // An empty song list is not stored and returns false; a non-empty one returns true.
            Assert.False(rents.InsertIfNotExsist("42-album", new List<string>()));
            Assert.True(rents.InsertIfNotExsist("42-album", new List<string> { "s1" }));
            // The single-song overload adds to the existing rent and returns its whole list.
            Assert.Equal(new[] { "s1", "s2" }, rents.InsertIfNotExsist("42-album", "s2"));
            // For a collection with no rent yet, it returns a list holding just the song.
            Assert.Equal(new[] { "s3" }, rents.GetExistedRent("7-playlist", "s3"));
            // Collection id and type are passed apart, yet match the "42-album" key used above.
            rents.removesongfromrent("42", "album", "s1");
            Assert.Equal(new[] { "s2" }, rents.Rents("42", "album"));

            // The same download folder the player reads from, under LocalState.
            var songs = Path.Combine(root, "LocalState", "cyvilio");
            Directory.CreateDirectory(songs);
            File.WriteAllBytes(Path.Combine(songs, "s2"), new byte[] { 1, 2, 3 });
            // getIdList keeps only the rented ids whose file exists; polled because the stored
            // rents may become readable only after the calls return.
            Assert.True(await TestSupport.Eventually(async () => (await new RentIds().getIdList("42-album")).SequenceEqual(new[] { "s2" })));
            Assert.Empty(await new RentIds().getIdList("7-playlist"));
            var again = new RentIds();
            await again.LoadRents();
            Assert.Equal(new[] { "s2" }, again.Rents("42", "album"));
            Assert.True(await again.CheckDownload("s2"));
            // The list overload returns only the ids that are downloaded.
            Assert.Equal(new[] { "s2" }, await again.CheckDownload(new List<string> { "s1", "s2" }));

            // removeSong deletes the song's file.
            await again.removeSong("s2");
            Assert.False(File.Exists(Path.Combine(songs, "s2")));
            Assert.False(await again.CheckDownload("s2"));
        }

        [Fact]
        public async Task MyMusicHelperKeepsPlaylistsRootCategoryAndPushNotification()
        {
            TestSupport.FreshAppData();
            var music = new MyMusicHelper();
            var a = new ItemData { Id = "a", Title = "Song A", MediumImage = "a.jpg" };
            var b = new ItemData { Id = "b", Title = "Song B", MediumImage = "b.jpg" };
            // The playlist root is stored empty first, so created playlists have somewhere to go.
            Assert.True(await music.SaveMyPlaylist(new ItemData { Id = "user_playlist", Items = new List<ItemData>() }));

            Assert.True(await music.CreatePlayList(new List<ItemData> { a }, "Road", "p1"));
            // Adding b and a to p1, which held a, gives b, a with a total of 2, and the playlist
            // takes b's image.
            Assert.True(await music.InsertPlayList(new List<ItemData> { b, a }, new ItemData { Id = "p1" }));
            Assert.True(await music.CreatePlayList(new List<ItemData> { b }, "Rain", "p2"));
            var p1 = (await music.GetMyPlaylist()).Items.Single(x => x.Id == "p1");
            Assert.Equal(2, p1.Total);
            Assert.Equal(new[] { "b", "a" }, p1.Items.Select(x => x.Id));
            Assert.Equal("b.jpg", p1.MediumImage);

            Assert.True(await music.DeletePlayList(new ItemData { Id = "p1" }));
            Assert.Equal(new[] { "p2" }, (await music.GetMyPlaylist()).Items.Select(x => x.Id));
            // Deletes every playlist listed in the given item's Items.
            Assert.True(await music.DeleteAllPlayList(new ItemData { Items = new List<ItemData> { new ItemData { Id = "p2" } } }));
            Assert.Empty((await music.GetMyPlaylist()).Items);

            Assert.True(await music.SaveRootCategory(new ItemData { Id = "mymusic", Items = new List<ItemData> { new ItemData { Id = "rentals", Total = 4 } } }));
            Assert.Equal(4, (await music.GetRootCategory()).Items.Single().Total);

            Assert.True(await music.SavePushNotification(new NotificationData { Id = "n1", Title = "New album", TargetScreen = 2 }));
            Assert.Equal("New album", (await music.GetPushNotification()).Title);
            // Saving null clears the stored notification.
            Assert.True(await music.SavePushNotification(null));
            Assert.Null(await music.GetPushNotification());
        }

        [Fact]
        public void UserHelperStoresTheContactDetails()
        {
            TestSupport.FreshAppData();
            // With nothing stored, Get returns an object whose UserID is null, not null itself.
            Assert.Null(new UserHelper().Get().UserID);
            new UserHelper().UpdateContact(new UserInformation
            {
                UserID = "u1", ProfileToken = "t1", UserAgent = "JalleVik/1.0", AppVersion = "1.0",
                BuildVersion = "12", DeviceID = "dev1", LanguageID = "hi"
            });
            // Reloads from storage so the checks read the stored contact.
            ApplicationData.LocalRoot = ApplicationData.LocalRoot;
            var user = new UserHelper().Get();
            Assert.Equal("u1", user.UserID);
            Assert.Equal("t1", user.ProfileToken);
            Assert.Equal("dev1", user.DeviceID);
            Assert.Equal("12", user.BuildVersion);
            Assert.Equal("hi", user.LanguageID);
        }
    }
}
