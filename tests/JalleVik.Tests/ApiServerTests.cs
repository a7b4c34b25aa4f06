/*
 * Drives Account, UserContent, Search and SongStream over HTTP against the music service that
 * MusicServerFixture runs once for the class. xUnit builds a new instance for each test, so the
 * constructor gives every test fresh app data and a new device id. It also points the static
 * ApiUtility settings back at the fixture, which undoes any test that redirected them. Most tests
 * first sign in as a guest and pass its token and uid to the signed calls. server.Music sets the
 * service's own records (codes, subscriptions, purchases) directly, and the failure tests aim
 * m_base_url at local sockets that refuse, stay silent or answer once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JalleVik.Api;
using JalleVik.Api.Anylytics;
using JalleVik.Api.ApiHelper;
using JalleVik.Api.DataClass;
using JalleVik.Api.MethodClass;
using Xunit;

namespace JalleVik.Tests
{
    /// <summary>003's jobs through its own classes, against the stand-in music service.</summary>
    public class ApiServerTests : IClassFixture<MusicServerFixture>
    {
        /// <summary>
        /// The one fixture shared by every test here. Its Music member reads and writes records
        /// that client calls cannot change.
        /// </summary>
        readonly MusicServerFixture server;

        public ApiServerTests(MusicServerFixture server)
        {
            this.server = server;
            // Runs before each test, since xUnit makes a new instance per test.
            TestSupport.FreshAppData();
            // What the phone app's start sets: the service's address, this device and the app's version.
            ApiUtility.m_base_url = server.BaseUrl;
            // A new device id per test keeps the service's number-by-device lookup from carrying
            // over between tests.
            ApiUtility.DeviceID = Guid.NewGuid().ToString("N");
            ApiUtility.appVersion = "1.0.0.0";
            ApiUtility.buildVersion = "100";
            ApiUtility.resolution = "480x800";
        }

        /// <summary>
        /// A fresh source per call, never cancelled, for the methods that take one.
        /// </summary>
        static CancellationTokenSource Cts() => new CancellationTokenSource();

        static async Task<ProfileData> Guest()
        {
            // Signs in without a number. The assertion's message is the call's Error, shown only
            // if it fails.
            var guest = await new Account().postAccountGuest("en", "https://wns.example/channel", Cts());
            Assert.True(guest.ResponseStatus, guest.Error);
            return guest;
        }

        /// <summary>One event as the app queues it for /stats.</summary>
        static string Event(string type, string id, string title = null, params string[] songs) =>
            Anylytics.AnylyticsJsonInString(new AnylyticsEventData
            {
                event_type = type, priority = 1, timestamp = DateTime.UtcNow.Ticks,
                meta = new MetaData { id = id, title = title, type = title == null ? "song" : "userplaylist", items = songs.Length == 0 ? null : songs.ToList() },
            });

        /// <summary>A loopback address that answers the next request with 200 and the given body.</summary>
        static string Answering(string body)
        {
            // Port 0 lets the system pick a free port, which is read back on return.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Serves in the background so the caller gets the address at once. One connection is
            // accepted, then the listener stops, so only the next request is answered.
            Task.Run(async () =>
            {
                using (var client = await listener.AcceptTcpClientAsync())
                {
                    var stream = client.GetStream();
                    var reader = new System.IO.StreamReader(stream);
                    // Reads request lines up to the blank line that ends the headers, or to end of
                    // stream; any request body is left unread.
                    while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
                    // Content-Length counts UTF-8 bytes, not characters, and Connection: close
                    // keeps the client from reusing the socket after this single reply.
                    var reply = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + Encoding.UTF8.GetByteCount(body) + "\r\nConnection: close\r\n\r\n" + body);
                    await stream.WriteAsync(reply, 0, reply.Length);
                }
                listener.Stop();
            });
            // LocalEndpoint holds the port the system chose at Start.
            return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        [Fact]
        public async Task GuestSignInGivesAnAccountItsSignedCallsUse()
        {
            var guest = await Guest();
            Assert.False(string.IsNullOrEmpty(guest.Token));
            Assert.Equal(new[] { "en", "hi", "ta", "te", "pa", "bn", "mr", "gu", "kn", "ml" }, guest.ContentLang);
            // Every content language the guest is offered has a non-empty resource string under
            // its code prefixed with RL.
            Assert.All(guest.ContentLang, l => Assert.NotEqual("", new ResourcesStrings().Resource("RL" + l)));

            // The signed profile call returns the same uid the guest sign-in gave.
            var profile = await new Account().getProfile(guest.Token, guest.Uid, Cts());
            Assert.True(profile.ResponseStatus, profile.Error);
            Assert.Equal(guest.Uid, profile.Uid);
            // A second guest sign-in gets a different uid.
            Assert.NotEqual(guest.Uid, (await Guest()).Uid);
        }

        [Fact]
        public async Task OneTimeCodeBySmsOrCallSignsInWithTheNumber()
        {
            var guest = await Guest();
            var account = new Account();
            // The SMS request makes the service hold a code for the number, which CodeFor reads.
            Assert.True((await account.postotp("9876500001", Cts())).ResponseStatus);
            var code = server.Music.CodeFor("9876500001");
            // Asking for the code by call keeps the same code and echoes the number.
            var byCall = await account.postRequestOtpCall("9876500001", Cts());
            Assert.Equal((true, "9876500001"), (byCall.ResponseStatus, byCall.Msisdn));
            Assert.Equal(code, server.Music.CodeFor("9876500001"));
            // A number with letters in it is refused as Bad Request.
            Assert.Equal("Bad Request", (await account.postotp("12ab", Cts())).Error);

            // Picks a code certain to differ from the real one: 4321 when the real code is 1234,
            // otherwise 1234.
            var wrong = await account.postAccount("en", guest.Token, guest.Uid, "wns", "480x800", code == "1234" ? "4321" : "1234", "9876500001", "", Cts());
            Assert.Equal("Bad Request", wrong.Error);
            // With the right code, the guest's uid is kept and the number is attached to it.
            var signedIn = await account.postAccount("en", guest.Token, guest.Uid, "wns", "480x800", code, "9876500001", "", Cts());
            Assert.True(signedIn.ResponseStatus, signedIn.Error);
            Assert.Equal((guest.Uid, "9876500001"), (signedIn.Uid, signedIn.Msisdn));
            // The same sign-in with an empty resolution argument is refused.
            Assert.Equal("Bad Request", (await account.postAccount("en", guest.Token, guest.Uid, "wns", "", code, "9876500001", "", Cts())).Error);

            // The app's start asks for the number first, and signs in with it where the service knows it.
            Assert.Equal("9876500001", (await account.getAccount(Cts())).Msisdn);
            // Only the number is given, with no token, uid or code, and the service signs into the
            // guest's account found through this device.
            Assert.Equal(guest.Uid, (await account.postAccount("en", "", "", "wns", "", "", "9876500001", "", Cts())).Uid);
            // The service knows no number for this device id, so the lookup gives null and the
            // number-only sign-in is refused.
            ApiUtility.DeviceID = "another-device";
            Assert.Null((await account.getAccount(Cts())).Msisdn);
            Assert.Equal("Bad Request", (await account.postAccount("en", "", "", "wns", "", "", "9876500001", "", Cts())).Error);
        }

        [Fact]
        public async Task ProfileIsReadAndUpdatedAndTheAvatarKept()
        {
            var me = await Guest();
            var account = new Account();
            // Sets name Asha, content language ta, song quality h and download quality m, and
            // automatic playlists off. Notifications stay on.
            var updated = await account.postProfile(me.Token, me.Uid, null, "Asha", "ta", "h", "m", false, null, Cts());
            Assert.True(updated.ResponseStatus, updated.Error);
            Assert.Equal(new[] { "ta" }, updated.SelectedContentLangs);
            Assert.Equal(("Asha", false, true), (updated.Name, updated.AutoPlaylists, updated.Notifications));

            // Changes only the push address; the read that follows still shows all the earlier
            // settings.
            await account.postProfileUpdatePushNotificationUrl(me.Token, me.Uid, "https://wns.example/new", Cts());
            var read = await account.getProfile(me.Token, me.Uid, Cts());
            Assert.Equal(("Asha", "h", "m"), (read.Name, read.SongQuality, read.DownloadQuality));
            Assert.Equal(new[] { "ta" }, read.SelectedContentLangs);
            // A change that is not a language choice sends no language and keeps the chosen one.
            Assert.Equal(new[] { "ta" }, (await account.postProfile(me.Token, me.Uid, null, "Ravi", null, null, null, null, null, Cts())).SelectedContentLangs);

            // Even an empty image string comes back with an avatar, and the profile read
            // afterwards returns the same one.
            var avatar = await account.postAvatar(me.Token, me.Uid, "", Cts());
            Assert.True(avatar.ResponseStatus, avatar.Error);
            Assert.Equal(me.Uid, avatar.Uid);
            Assert.StartsWith("\\/9j", avatar.Avatar);
            Assert.Equal(avatar.Avatar, (await account.getProfile(me.Token, me.Uid, Cts())).Avatar);
        }

        [Fact]
        public async Task ConfigCarriesTheProfileAndTheSubscription()
        {
            var me = await Guest();
            // One config reply bundles the profile, the subscription and the version settings.
            var config = await new Account().getConfig(me.Token, me.Uid, "hi", Cts());
            Assert.True(config.ResponseStatus, config.Error);
            Assert.Equal(me.Uid, config.Profile.Uid);
            Assert.Equal("NEVER_SUBSCRIBED", config.Subscription.Status);
            Assert.NotNull(config.VersionConfig.UpdateAvailableTitle);
        }

        [Fact]
        public async Task BillingStaysUnpaidWhateverTheClientSends()
        {
            var me = await Guest();
            var account = new Account();
            var content = new UserContent();
            var status = await account.getMusicSubscriptionStatus(me.Token, me.Uid, Cts());
            Assert.True(status.ResponseStatus, status.Error);
            // A new guest reads NEVER_SUBSCRIBED with 0 days to expire.
            Assert.Equal(("NEVER_SUBSCRIBED", 0), (status.Status, status.DaysToExpire));
            var packs = await content.getPacks(me.Token, me.Uid, "en", Cts());
            Assert.True(packs.ResponseStatus, packs.Error);
            // The one pack offers no actions while unpaid and carries three text rows, named Info,
            // Benefit and Status.
            var pack = Assert.Single(packs.DataItems);
            Assert.Equal(0, pack.Current);
            Assert.Empty(pack.ActionList);
            Assert.Equal(new[] { "Info", "Benefit", "Status" }, pack.DisplayText.Select(d => d.KeyName));
            // The promo code is accepted as a call but changes nothing: no move to the account
            // screen, and the status stays NEVER_SUBSCRIBED.
            var promo = await content.postPromocode("en", me.Token, me.Uid, "FREEYEAR", Cts());
            Assert.True(promo.ResponseStatus, promo.Error);
            Assert.False(promo.GotoAccountScreen);
            Assert.Equal("NEVER_SUBSCRIBED", (await account.getMusicSubscriptionStatus(me.Token, me.Uid, Cts())).Status);

            // Only the service's own records make a user paid; the pack then offers to stop it.
            server.Music.Subscribe(me.Uid);
            status = await account.getMusicSubscriptionStatus(me.Token, me.Uid, Cts());
            // A paid user reads SUBSCRIBED_PRE_REMINDER with 30 days left.
            Assert.Equal(("SUBSCRIBED_PRE_REMINDER", 30), (status.Status, status.DaysToExpire));
            // The paid pack now has a single action.
            var stop = Assert.Single(Assert.Single((await content.getPacks(me.Token, me.Uid, "en", Cts())).DataItems).ActionList);
            Assert.Equal(("Unsubscribe", true, false), (stop.ButtonText, stop.OpenPopUp, stop.OpenWebView));
            // Calling that action's Url stops the pack, and the status then reads SUSPENDED.
            var stopped = await account.getSubscriptionStatus(me.Token, me.Uid, stop.Url, Cts());
            Assert.True(stopped.ResponseStatus, stopped.Error);
            Assert.Equal("Your pack has been stopped.", stopped.resultLine1);
            Assert.Equal("SUSPENDED", (await account.getMusicSubscriptionStatus(me.Token, me.Uid, Cts())).Status);
        }

        [Fact]
        public async Task FeaturedSectionsHoldCatalogueItemsWithTheChosenLanguageFirst()
        {
            var me = await Guest();
            // Asks for featured sections in English with ta as the chosen regional language.
            var featured = await new Account().getFeatured(me.Token, me.Uid, "en", "ta", Cts());
            Assert.True(featured.ResponseStatus, featured.Error);
            // Total counts the sections, so it equals the number returned.
            Assert.Equal(featured.Items.Count, featured.Total);
            Assert.All(featured.Items, s => { Assert.NotNull(s.Subtype); Assert.NotEmpty(s.Items); });
            // The first section holds only ta songs.
            Assert.All(featured.Items[0].Items, s => Assert.Equal("ta", s.ContentLang));
            // Fetching that section's content as PACKAGE by its id gives the same ids in the same
            // order.
            var seeAll = await new Account().getContent(me.Token, me.Uid, "en", 10, 0, 0, "PACKAGE", featured.Items[0].Id, Cts());
            Assert.Equal(featured.Items[0].Items.Select(s => s.Id), seeAll.Items.Select(s => s.Id));
            var albums = featured.Items.Single(s => s.Title == "Top Albums");
            Assert.All(albums.Items, a => { Assert.Equal("ALBUM", a.Type); Assert.True(a.Total > 0); Assert.NotEmpty(a.CropedImage); });
            Assert.Contains(featured.Items, s => s.Subtype == "bsb_moods");
            // With no chosen language, that section is left out, so Total drops by one.
            Assert.Equal(featured.Total - 1, (await new Account().getFeatured(me.Token, me.Uid, "en", "", Cts())).Total);
        }

        [Fact]
        public async Task ContentPagesToItsTotalAndInfoComesWithoutItems()
        {
            var me = await Guest();
            var account = new Account();
            // Info gives the title and Total 5 but no items; that total is then passed to each
            // page request.
            var info = await account.getContentInfo(me.Token, me.Uid, "en", "playlist", "pl_roadtrip", Cts());
            Assert.True(info.ResponseStatus, info.Error);
            Assert.Equal(("Road Trip", 5), (info.Title, info.Total));
            Assert.Empty(info.Items);

            var ids = new List<string>();
            // Two items per page: pages 0, 1 and 2 carry 2, 2 and 1 ids, and the loop ends at the
            // first page whose Items is null.
            for (var page = 0; ; page++)
            {
                var part = await account.getContent(me.Token, me.Uid, "en", 2, page, info.Total, "PLAYLIST", "pl_roadtrip", Cts());
                Assert.True(part.ResponseStatus, part.Error);
                if (part.Items == null) break;
                // Each item's PageKey joins the id and the type asked for.
                Assert.All(part.Items, s => Assert.Equal("pl_roadtrip-PLAYLIST", s.PageKey));
                ids.AddRange(part.Items.Select(s => s.Id));
            }
            Assert.Equal(new[] { "so_05", "so_10", "so_01", "so_12", "so_09" }, ids);

            // A single song is fetched with zero size, page and total, and comes back with its
            // artist filled in.
            var song = await account.getContent(me.Token, me.Uid, "en", 0, 0, 0, "SONG", "so_08", Cts());
            Assert.Equal(("Kadal Kaatru", 3, "ta", "Kavin Selvam"), (song.Title, song.Duration, song.ContentLang, song.Artist.Title));
        }

        [Fact]
        public async Task RadiosMoodsAndArtistsArePaged()
        {
            var me = await Guest();
            var account = new Account();
            // Size 1 at page 1 of the 2 radios gives the second, Chill Radio, with its 4 songs
            // filled because the last argument is true.
            var radios = await account.getRadios(me.Token, me.Uid, "en", 1, 1, 0, "true", Cts());
            Assert.True(radios.ResponseStatus, radios.Error);
            Assert.Equal((2, "Chill Radio", 4), (radios.Total, Assert.Single(radios.Items).Title, radios.Items[0].Items.Count));
            // With an empty last argument, the radio's song list comes back empty.
            Assert.Empty((await account.getRadios(me.Token, me.Uid, "en", 10, 0, 0, "", Cts())).Items[0].Items);
            // Page 2 at size 1 lies past both radios, so Items is null.
            Assert.Null((await account.getRadios(me.Token, me.Uid, "en", 1, 2, 2, "true", Cts())).Items);

            var moods = await account.getMoods(me.Token, me.Uid, "en", 10, 0, 0, Cts());
            Assert.Equal(new[] { "Happy", "Calm", "Party" }, moods.Items.Select(m => m.Title));
            // Page 1 at size 3 starts at offset 3 of the 4 artists, so one artist is left.
            var artists = await account.getTrendingArtists(me.Token, me.Uid, "en", 3, 1, 0, Cts());
            Assert.True(artists.ResponseStatus, artists.Error);
            Assert.Equal((4, 1, 3), (artists.Total, artists.Items.Count, artists.Offset));
        }

        [Fact]
        public async Task SearchFindsTheCatalogueAndCountsWhatIsSought()
        {
            var me = await Guest();
            var search = new Search();
            // Searching for harbour returns a SONG group, then an ALBUM group.
            var found = await search.getUnisearch(me.Token, me.Uid, "en", "harbour", "false", "", Cts());
            Assert.True(found.ResponseStatus, found.Error);
            Assert.Equal(new[] { "SONG", "ALBUM" }, found.SearchData.Select(g => g.SearchId));
            Assert.Equal(new[] { "Harbour Lights", "Paper Boats", "Night Ferry" }, found.SearchData[0].SearchItemData.Select(i => i.Title));
            Assert.True(found.SearchData[0].SearchItemData[0].IsHolding);
            // A one-letter query still returns groups, with IsBottomBarVisible set on the first.
            Assert.True((await search.getUnisearch(me.Token, me.Uid, "en", "a", "false", "", Cts())).SearchData[0].IsBottomBarVisible);
            // The query harbour cats with the flag true returns no groups at all.
            Assert.Empty((await search.getUnisearch(me.Token, me.Uid, "en", "harbour cats", "true", "", Cts())).SearchData);

            var ids = new List<string>();
            // total starts at 0 and is then taken from each page's Total. At one song per page,
            // the two matches for night come one per page before Items turns null.
            for (int page = 0, total = 0; ; page++)
            {
                var part = await search.getSearch(me.Token, me.Uid, "en", "night", "SONG", 1, page, total, "false", "", Cts());
                Assert.True(part.ResponseStatus, part.Error);
                if (part.Items == null) break;
                total = part.Total;
                ids.AddRange(part.Items.Select(s => s.Id));
            }
            Assert.Equal(new[] { "so_06", "so_12" }, ids);

            // Searches once more, capitalised, before reading the popular list, whose top entry is
            // the lowercase harbour.
            await search.getUnisearch(me.Token, me.Uid, "en", "Harbour", "false", "", Cts());
            var popular = await search.getPopularSearches(me.Token, me.Uid, Cts());
            Assert.True(popular.ResponseStatus, popular.Error);
            Assert.Equal("harbour", popular.Items[0].Title);

            // A reply that leaves out the groups, or a group's entries, is a search that found nothing there.
            ApiUtility.m_base_url = Answering("{\"items\":[{\"id\":\"SONG\",\"total\":3}]}");
            var noEntries = await search.getUnisearch(me.Token, me.Uid, "en", "harbour", "false", "", Cts());
            Assert.True(noEntries.ResponseStatus, noEntries.Error);
            // A group sent without entries becomes one group with an empty list, not an error.
            Assert.Empty(Assert.Single(noEntries.SearchData).SearchItemData);
            ApiUtility.m_base_url = Answering("{}");
            // An empty object gives no groups.
            Assert.Empty((await search.getUnisearch(me.Token, me.Uid, "en", "harbour", "false", "", Cts())).SearchData);
        }

        [Fact]
        public async Task PostedStatsMakeFavouritesPlaylistsJourneyAndTrends()
        {
            var me = await Guest();
            var content = new UserContent();
            // The playlist id joins the uid and a new GUID, so each run's playlist is distinct.
            var playlist = me.Uid + "_" + Guid.NewGuid();
            // One post carries six events joined by commas, and the id 7 comes back as StatId with
            // status ok.
            var stat = await content.postStat("en", me.Token, me.Uid, "7", string.Join(",", Event("ITEM_LIKED", "so_04"),
                Event("SONG_PLAYED", "so_11"), Event("SONG_PLAYED", "so_11"), Event("SONG_PLAYED", "so_04"),
                Event("USER_PLAYLIST_CREATED", playlist, "Evening", "so_02", "so_07"), Event("USER_PLAYLIST_ADD_SONGS", playlist, "Evening", "so_08")), Cts());
            Assert.True(stat.ResponseStatus, stat.Error);
            Assert.Equal(("ok", "7"), (stat.Status, stat.StatId));

            var mine = await content.getMyMusic(me.Token, me.Uid, "en", Cts());
            Assert.True(mine.ResponseStatus, mine.Error);
            Assert.Equal(new[] { "0 song", "0 song", "1 song", "1 playlist", "Music History" }, mine.Items.Select(s => s.Subtitle));
            // The journey entry counts 4 items.
            Assert.Equal(4, mine.Items.Single(s => s.Id == "journey").Total);
            Assert.Equal(new[] { "favorites", "downloads", "rentals" }, (await content.getCollection(me.Token, me.Uid, "en", Cts())).Items.Select(c => c.Id));
            // Only the liked so_04 is a favourite, and it is marked Liked.
            Assert.True(Assert.Single((await content.getFavorites(me.Token, me.Uid, "en", 10, 0, 0, Cts())).Items).Liked);
            var evening = Assert.Single((await content.getPlaylists(me.Token, me.Uid, "en", 50, 0, 0, "", Cts())).Items);
            // Evening holds the two songs it was created with plus the one added later: 3.
            Assert.Equal(("Evening", 3), (evening.Title, evening.Total));
            // Passing the playlist id lists its songs, and page 1 at size 2 holds the third,
            // so_08.
            Assert.Equal("so_08", Assert.Single((await content.getPlaylists(me.Token, me.Uid, "en", 2, 1, 0, playlist, Cts())).Items).Id);

            var journey = await content.getJourney(me.Token, me.Uid, "en", 3, 0, 0, Cts());
            Assert.True(journey.ResponseStatus, journey.Error);
            // The journey runs newest first. The last event posted, a play of so_04, leads with
            // the headphone icon and the subtitle Recently, and at page 1 with size 3 and total 4
            // the like posted first is alone.
            Assert.Equal((4, 3), (journey.Total, journey.Items.Count));
            Assert.Equal(("SONG_PLAYED", "so_04", "Recently", "/Assets/Icons/headphone_icon.png"), (journey.Items[0].Type, journey.Items[0].Item.Id, journey.Items[0].Subtitle, journey.Items[0].MediumImage));
            Assert.Equal("ITEM_LIKED", Assert.Single((await content.getJourney(me.Token, me.Uid, "en", 3, 1, 4, Cts())).Items).Type);
            Assert.Equal("Harjit Gill", (await new Account().getTrendingArtists(me.Token, me.Uid, "en", 1, 0, 0, Cts())).Items[0].Title);

            // Unliking the song and deleting the playlist bring both totals back to 0.
            await content.postStat("en", me.Token, me.Uid, "8", string.Join(",", Event("ITEM_UNLIKED", "so_04"), Event("USER_PLAYLIST_DELETED", playlist)), Cts());
            Assert.Equal(0, (await content.getFavorites(me.Token, me.Uid, "en", 10, 0, 0, Cts())).Total);
            Assert.Equal(0, (await content.getPlaylists(me.Token, me.Uid, "en", 50, 0, 0, "", Cts())).Total);
        }

        [Fact]
        public async Task RentalsAndDownloadsArePaidOnlyThroughTheServicesOwnRecords()
        {
            var me = await Guest();
            var content = new UserContent();
            var song = await new Account().getContent(me.Token, me.Uid, "en", 0, 0, 0, "SONG", "so_02", Cts());
            // The rent URL comes from the song. While unpaid, the call succeeds but reports
            // Success false and no Url, and no rental is recorded.
            var refused = await new SongStream().getRentSongById(me.Token, me.Uid, "en", song.RentUrl, Cts());
            Assert.True(refused.ResponseStatus, refused.Error);
            Assert.Equal((false, null), (refused.Success, refused.Url));
            Assert.Equal(0, (await content.getRentals(me.Token, me.Uid, "en", 10, 0, 0, Cts())).Total);

            server.Music.Subscribe(me.Uid);
            // Once subscribed, the same rent succeeds with an address under the service's music
            // path.
            var rent = await new SongStream().getRentSongById(me.Token, me.Uid, "en", song.RentUrl, Cts());
            Assert.True(rent.Success);
            Assert.StartsWith(server.BaseUrl + "/music/", rent.Url);
            var rented = Assert.Single((await content.getRentals(me.Token, me.Uid, "en", 10, 0, 0, Cts())).Items);
            Assert.Equal(("so_02", 1), (rented.Id, rented.Rented));
            // Rented ids for album al_monsoon include so_02, while the unrented song so_01 gives
            // an empty list.
            Assert.Equal(new[] { "so_02" }, (await content.getRentedIds(me.Token, me.Uid, "al_monsoon", "ALBUM", Cts())).RentedIds);
            Assert.Empty((await content.getRentedIds(me.Token, me.Uid, "so_01", "SONG", Cts())).RentedIds);

            Assert.Equal(0, (await content.getDownloads(me.Token, me.Uid, "en", 10, 0, 0, Cts())).Total);
            // Buy records a purchase on the service, which then shows in downloads.
            server.Music.Buy(me.Uid, "so_07");
            Assert.Equal("so_07", Assert.Single((await content.getDownloads(me.Token, me.Uid, "en", 10, 0, 0, Cts())).Items).Id);
            var journey = await content.getJourney(me.Token, me.Uid, "en", 10, 0, 0, Cts());
            // The journey lists the later purchase before the rental, with the purchased icon.
            Assert.Equal(new[] { "ITEM_DOWNLOADED", "ITEM_RENTED" }, journey.Items.Select(j => j.Type));
            Assert.Equal("/Assets/Icons/purchased_icon.png", journey.Items[0].MediumImage);
        }

        [Fact]
        public async Task StreamUrlServesTheSongsAudioAndHelloTunesNeedAPack()
        {
            var me = await Guest();
            var song = await new Account().getContent(me.Token, me.Uid, "en", 0, 0, 0, "SONG", "so_06", Cts());
            Assert.StartsWith(server.BaseUrl + "/music/", song.OstreamingUrl);
            // The returned Url is fetched directly for the audio.
            var stream = await new SongStream().getSongById(me.Token, me.Uid, "en", song.OstreamingUrl, Cts());
            Assert.True(stream.ResponseStatus && stream.Success, stream.Error);
            using (var http = new HttpClient())
            {
                var wav = await http.GetByteArrayAsync(stream.Url);
                Assert.Equal("RIFF", Encoding.ASCII.GetString(wav, 0, 4));
                // WAV layout: a 44-byte header, the data size at byte 40 and the byte rate at byte
                // 28. The file length is 44 plus the data size, and data size over byte rate gives
                // seconds: 441000 bytes at 88200 a second is 5.
                Assert.Equal(44 + BitConverter.ToInt32(wav, 40), wav.Length);
                Assert.Equal(song.Duration, BitConverter.ToInt32(wav, 40) / BitConverter.ToInt32(wav, 28));
            }

            var tune = Assert.Single(song.Hellotunes);
            // This purchase call takes a CancellationToken. While unpaid, the reply parses, but
            // Success is false.
            var refused = await new SongStream().getPurchaseHellloTune(me.Token, me.Uid, "en", tune.PurchaseUrl, CancellationToken.None);
            Assert.True(refused.ResponseStatus, refused.Error);
            Assert.False(refused.Success);
            server.Music.Subscribe(me.Uid);
            // With a pack, the same purchase returns Code 2.
            Assert.Equal(2, (await new SongStream().getPurchaseHellloTune(me.Token, me.Uid, "en", tune.PurchaseUrl, CancellationToken.None)).Code);
        }

        [Fact]
        public async Task AnUnreachableServerAndAMissingItemShowAsNoInternet()
        {
            var me = await Guest();
            var noInternet = new ResourcesStrings().Resource("no_internet_msg");
            // An id the catalogue lacks yields the no-internet text, not a separate error.
            var missing = await new Account().getContent(me.Token, me.Uid, "en", 10, 0, 0, "ALBUM", "al_nowhere", Cts());
            Assert.Equal((false, noInternet), (missing.ResponseStatus, missing.Error));

            // Starting then stopping a listener gives a port nothing listens on, so connections
            // are refused.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            ApiUtility.m_base_url = "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            var profile = await new Account().getProfile(me.Token, me.Uid, Cts());
            Assert.Equal((false, noInternet), (profile.ResponseStatus, profile.Error));
            // A post to the refused port also yields the no-internet text.
            Assert.Equal(noInternet, (await new Account().postAvatar(me.Token, me.Uid, "x", Cts())).Error);

            // A service that takes the post but does not answer in time.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            // A started listener that never accepts still lets the client connect through the
            // system's backlog, but nothing answers, so only the timeout ends the call.
            silent.Start();
            ApiUtility.m_base_url = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port;
            var timeout = ApiUtility.SOCKET_TIMEOUT;
            // SOCKET_TIMEOUT is static. It is cut to 300 ms here and restored in finally so later
            // tests get the usual value.
            ApiUtility.SOCKET_TIMEOUT = TimeSpan.FromMilliseconds(300);
            try
            {
                Assert.Equal(noInternet, (await new Account().postAvatar(me.Token, me.Uid, "x", Cts())).Error);
                Assert.Equal(noInternet, (await new UserContent().postStat("en", me.Token, me.Uid, "1", Event("ITEM_LIKED", "so_01"), Cts())).Error);
            }
            finally
            {
                ApiUtility.SOCKET_TIMEOUT = timeout;
                silent.Stop();
            }
            // Any other failure shows the general error.
            ApiUtility.m_base_url = "no address";
            // A base that is not an address fails before any connection, and posts and gets alike
            // then show error_msg.
            Assert.Equal(new ResourcesStrings().Resource("error_msg"), (await new Account().postAvatar(me.Token, me.Uid, "x", Cts())).Error);
            Assert.Equal(new ResourcesStrings().Resource("error_msg"), (await new UserContent().postStat("en", me.Token, me.Uid, "1", Event("ITEM_LIKED", "so_01"), Cts())).Error);
            Assert.Equal(new ResourcesStrings().Resource("error_msg"), (await new Account().getProfile(me.Token, me.Uid, Cts())).Error);
        }

        [Fact]
        public async Task AReplyThatDoesNotParseAndABadSignatureAreErrors()
        {
            var me = await Guest();
            // Asks the song call for the WAV file itself. The body is not JSON, and the parser's
            // message becomes Error.
            var notJson = await new SongStream().getSongById(me.Token, me.Uid, "en", server.BaseUrl + "/music/v2/media/so_01.wav", Cts());
            Assert.False(notJson.ResponseStatus);
            Assert.StartsWith("Unexpected character", notJson.Error);

            // A token the service did not issue is refused as Unauthorized, for gets and posts
            // alike.
            var forged = await new Account().getProfile("not-the-token", me.Uid, Cts());
            Assert.Equal((false, "Unauthorized"), (forged.ResponseStatus, forged.Error));
            Assert.Equal("Unauthorized", (await new UserContent().postStat("en", "not-the-token", me.Uid, "1", Event("ITEM_LIKED", "so_01"), Cts())).Error);
            // An empty token and uid are refused the same way.
            Assert.Equal("Unauthorized", (await new UserContent().getMyMusic("", "", "en", Cts())).Error);
        }
    }
}
