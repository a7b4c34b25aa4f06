// Replaces the music service that 003_JalleVikApi calls: its catalogue, accounts, one-time codes and per-user records.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace MusicServer
{
    public class Item
    {
        public string Id, Type, Title, Subtitle, Subtype, Lang;
        public int Year;
    }

    public class Song : Item
    {
        public int Duration;
        public Item Album, Artist, Mood;
    }

    /// <summary>Anything that holds items: album, artist, mood, playlist, radio, featured section, a user's lists.</summary>
    public class Coll : Item
    {
        public long Updated;
        public List<Item> Items = new List<Item>();
    }

    public class User
    {
        public string Uid, Token, Device, Msisdn, Name, Avatar, Carrier, DeviceKey, Lang = "en", SongQuality = "a", DownloadQuality = "h", HelloTune;
        public List<string> ContentLangs = new List<string>();
        public bool Notifications = true, AutoPlaylists = true, Subscribed, WasSubscribed;
        public DateTime Until;
        public Coll Rentals = new Coll { Id = "rentals", Type = "PACKAGE", Title = "Rentals" };
        public Coll Downloads = new Coll { Id = "downloads", Type = "PACKAGE", Title = "Downloads" };
        public Coll Favorites = new Coll { Id = "favorites", Type = "PACKAGE", Title = "Favorites" };
        public Coll Playlists = new Coll { Id = "user_playlist", Type = "PACKAGE", Title = "Playlists" };
        public List<(string Type, long Time, Song Song)> Journey = new List<(string, long, Song)>();
        public List<JsonNode> Stats = new List<JsonNode>();
    }

    public class Music
    {
        public readonly List<string> ContentLangs;
        public readonly JsonNode Pack;
        readonly string image;
        readonly List<Item> items = new List<Item>();
        readonly List<Coll> featured = new List<Coll>();
        readonly Dictionary<string, User> users = new Dictionary<string, User>();
        readonly Dictionary<string, string> codes = new Dictionary<string, string>();
        readonly Dictionary<string, int> plays = new Dictionary<string, int>(), searches = new Dictionary<string, int>();

        public Music(string cataloguePath)
        {
            var cat = JsonNode.Parse(File.ReadAllText(cataloguePath));
            image = (string)cat["image"];
            ContentLangs = cat["contentLangs"].AsArray().Select(l => (string)l).ToList();
            Pack = cat["pack"];
            foreach (var a in cat["artists"].AsArray()) items.Add(new Coll { Id = (string)a["id"], Type = "ARTIST", Title = (string)a["title"] });
            foreach (var m in cat["moods"].AsArray()) items.Add(new Coll { Id = (string)m["id"], Type = "MOOD", Title = (string)m["title"] });
            foreach (var a in cat["albums"].AsArray())
            {
                var artist = (Coll)Get("ARTIST", (string)a["artist"]);
                var album = new Coll { Id = (string)a["id"], Type = "ALBUM", Title = (string)a["title"], Subtitle = artist.Title, Lang = (string)a["lang"], Year = (int)a["year"] };
                items.Add(album);
                foreach (var s in a["songs"].AsArray())
                {
                    var mood = (Coll)Get("MOOD", (string)s["mood"]);
                    var song = new Song { Id = (string)s["id"], Type = "SONG", Title = (string)s["title"], Subtitle = artist.Title + " - " + album.Title, Lang = album.Lang, Year = album.Year, Duration = (int)s["duration"], Album = album, Artist = artist, Mood = mood };
                    items.Add(song);
                    album.Items.Add(song); artist.Items.Add(song); mood.Items.Add(song);
                }
            }
            foreach (var kind in new[] { "playlists", "radios" })
                foreach (var p in cat[kind].AsArray())
                    items.Add(new Coll { Id = (string)p["id"], Type = kind == "radios" ? "RADIO" : "PLAYLIST", Title = (string)p["title"], Items = p["songs"].AsArray().Select(s => Get("SONG", (string)s)).ToList() });
            foreach (var f in cat["featured"].AsArray())
                featured.Add(new Coll { Id = (string)f["id"], Type = "PACKAGE", Title = (string)f["title"], Subtype = (string)f["subtype"],
                    Items = f["items"].AsArray().Select(r => ((string)r).Split(':')).Select(r => Get(r[0], r[1])).ToList() });
        }

        public Item Get(string type, string id)
        {
            if (string.Equals(type, "PACKAGE", StringComparison.OrdinalIgnoreCase))
                return Featured(id != null && id.StartsWith("lang_") ? id.Substring(5) : null).Find(f => f.Id == id);
            return items.Find(i => i.Id == id && string.Equals(i.Type, type, StringComparison.OrdinalIgnoreCase));
        }

        public List<Item> All(string type) => items.Where(i => i.Type == type).ToList();

        public List<Item> Find(string query, string type) =>
            All(type).Where(i => i.Title.Contains(query, StringComparison.OrdinalIgnoreCase) || (i.Subtitle ?? "").Contains(query, StringComparison.OrdinalIgnoreCase)).ToList();

        /// <summary>Featured sections; with a content language, its songs come first as a section of their own.</summary>
        public List<Item> Featured(string contentLang)
        {
            var own = items.OfType<Song>().Where(s => s.Lang == contentLang).ToList<Item>();
            var sections = featured.ToList<Item>();
            if (own.Count > 0) sections.Insert(0, new Coll { Id = "lang_" + contentLang, Type = "PACKAGE", Title = "Picked For You", Subtype = "songs", Items = own });
            return sections;
        }

        /// <summary>Artists, the most played first.</summary>
        public List<Item> TrendingArtists() =>
            All("ARTIST").OrderByDescending(a => ((Coll)a).Items.Sum(s => plays.GetValueOrDefault(s.Id))).ToList();

        public List<Item> PopularSearches() =>
            searches.OrderByDescending(s => s.Value).Select(s => (Item)new Coll { Id = s.Key, Type = "KEYWORD", Title = s.Key }).ToList();

        public void Searched(string query)
        {
            if (string.IsNullOrWhiteSpace(query)) return;
            query = query.Trim().ToLowerInvariant();
            searches[query] = searches.GetValueOrDefault(query) + 1;
        }

        // Accounts, one-time codes and signatures.

        public User User(string uid) => uid != null && users.TryGetValue(uid, out var u) ? u : null;

        /// <summary>The user whose token signs one of the texts (the client signs the path as sent, or the whole URL).</summary>
        public User Verify(string header, params string[] texts)
        {
            var at = header.IndexOf(':');
            var u = at < 0 ? null : User(header.Substring(0, at));
            if (u == null) return null;
            using (var mac = new HMACSHA1(Encoding.UTF8.GetBytes(u.Token)))
                return texts.Any(t => Convert.ToBase64String(mac.ComputeHash(Encoding.UTF8.GetBytes(t))) == header.Substring(at + 1)) ? u : null;
        }

        /// <summary>Issues a four-digit code for the number, or gives the one still pending (a call reads out the code sent by SMS).</summary>
        public string SendCode(string msisdn, bool again)
        {
            if (string.IsNullOrEmpty(msisdn) || msisdn.Length < 10 || !msisdn.All(char.IsDigit)) return null;
            if (!again || !codes.ContainsKey(msisdn)) codes[msisdn] = RandomNumberGenerator.GetInt32(1000, 10000).ToString();
            return codes[msisdn];
        }

        /// <summary>The code last issued for a number: what the SMS would have carried (for a test's own call).</summary>
        public string CodeFor(string msisdn) => codes.GetValueOrDefault(msisdn);

        /// <summary>
        /// Guest sign-in without a number; with a number and its one-time code, the account holding that number (or the
        /// signed-in guest, who takes the number); with a number and no code, only the account that number last signed in
        /// with on this device. Null when refused.
        /// </summary>
        public User SignIn(User me, string device, string msisdn, string otp)
        {
            var owner = string.IsNullOrEmpty(msisdn) ? null : users.Values.LastOrDefault(u => u.Msisdn == msisdn);
            if (string.IsNullOrEmpty(msisdn)) return Add(device);
            if (string.IsNullOrEmpty(otp)) return owner != null && owner.Device == device ? owner : null;
            if (CodeFor(msisdn) != otp) return null;
            codes.Remove(msisdn);
            var user = owner ?? me ?? Add(device);
            user.Msisdn = msisdn;
            user.Device = device;
            return user;
        }

        User Add(string device)
        {
            var u = new User { Uid = Guid.NewGuid().ToString("N"), Token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(24)), Device = device };
            users[u.Uid] = u;
            return u;
        }

        /// <summary>The number that last signed in on a device: what the mobile network would tell the service.</summary>
        public string NumberOf(string device) => users.Values.LastOrDefault(u => u.Device == device && u.Msisdn != null)?.Msisdn;

        // Billing: nothing a client sends reaches these two; only code in the same process (a test) calls them.

        public void Subscribe(string uid)
        {
            var u = User(uid);
            u.Subscribed = u.WasSubscribed = true;
            u.Until = DateTime.UtcNow.AddDays((int)Pack["validityDays"]);
        }

        public void Buy(string uid, string songId)
        {
            var u = User(uid);
            var song = (Song)Get("SONG", songId);
            u.Downloads.Items.Insert(0, song);
            u.Journey.Insert(0, ("ITEM_DOWNLOADED", Now(), song));
        }

        public void Rent(User u, Song song)
        {
            if (u.Rentals.Items.Contains(song)) return;
            u.Rentals.Items.Insert(0, song);
            u.Journey.Insert(0, ("ITEM_RENTED", Now(), song));
        }

        static long Now() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        /// <summary>Records a posted event and applies the ones that change the user's music.</summary>
        public void Record(User u, JsonNode e)
        {
            u.Stats.Add(e.DeepClone());
            var meta = e["meta"];
            var id = (string)meta?["id"];
            var song = Get("SONG", id) as Song;
            var list = (meta?["items"] as JsonArray ?? new JsonArray()).Select(i => Get("SONG", (string)i)).Where(i => i != null).ToList();
            var playlist = (Coll)u.Playlists.Items.Find(p => p.Id == id);
            var seconds = (long?)e["timestamp"] ?? 0;
            var time = seconds > 0 ? seconds * 1000 : Now();
            switch ((string)e["event_type"])
            {
                case "SONG_PLAYED":
                    if (song == null) break;
                    plays[id] = plays.GetValueOrDefault(id) + 1;
                    u.Journey.Insert(0, ("SONG_PLAYED", time, song));
                    break;
                case "ITEM_LIKED":
                    if (song == null || u.Favorites.Items.Contains(song)) break;
                    u.Favorites.Items.Insert(0, song);
                    u.Journey.Insert(0, ("ITEM_LIKED", time, song));
                    break;
                case "ITEM_UNLIKED":
                    u.Favorites.Items.Remove(song);
                    break;
                case "ITEM_SEARCH":
                    Searched((string)meta?["keyword"]);
                    break;
                case "USER_PLAYLIST_CREATED":
                    if (playlist != null || string.IsNullOrEmpty(id)) break;
                    u.Playlists.Items.Insert(0, playlist = new Coll { Id = id, Type = "USERPLAYLIST", Title = (string)meta["title"] });
                    goto case "USER_PLAYLIST_ADD_SONGS";
                case "USER_PLAYLIST_ADD_SONGS":
                    if (playlist == null) break;
                    playlist.Items.AddRange(list.Where(s => !playlist.Items.Contains(s)));
                    playlist.Updated = Now();
                    break;
                case "USER_PLAYLIST_REMOVE_SONGS":
                    if (playlist == null) break;
                    playlist.Items.RemoveAll(list.Contains);
                    playlist.Updated = Now();
                    break;
                case "USER_PLAYLIST_DELETED":
                    u.Playlists.Items.Remove(playlist);
                    break;
            }
        }

        // Replies, in the shapes the client parses (nulls are left out when written).

        string Image(string id, string size) => string.Format(image, size, id);

        public static string MediaUrl(string host, string songId) => host + "/music/v2/media/" + songId + ".wav";

        object Ref(Item i) => i == null ? null : new { id = i.Id, title = i.Title, type = i.Type };

        /// <summary>An item; a collection with a page of its items (count, offset), each of those with up to `inner` of its own.</summary>
        public object Json(Item i, User u, string host, int count = 0, int offset = 0, int inner = 0)
        {
            if (i is Song s)
                return new
                {
                    id = s.Id, type = s.Type, title = s.Title, subtitle = s.Subtitle, album = s.Album.Title, albumRef = Ref(s.Album),
                    artist = Ref(s.Artist), singers = new[] { Ref(s.Artist) }, mood = Ref(s.Mood), duration = s.Duration,
                    contentLang = s.Lang, publishedYear = s.Year.ToString(),
                    thumbnailUrl = Image(s.Id, "50x50"), smallImage = Image(s.Id, "150x150"), mediumImage = Image(s.Id, "300x300"), largeImage = Image(s.Id, "600x600"),
                    ostreamingUrl = host + "/music/v2/song/stream?id=" + s.Id,
                    rentUrl = host + "/music/v2/song/rent?id=" + s.Id,
                    hellotunes = new[] { new { title = s.Title, price = "15", vcode = "HT" + s.Id, previewUrl = MediaUrl(host, s.Id), purchaseUrl = host + "/music/v2/hellotune/purchase?id=" + s.Id } },
                    liked = u != null && u.Favorites.Items.Contains(s),
                    rented = u != null && u.Rentals.Items.Contains(s) ? 1 : 0,
                    downloaded = u != null && u.Downloads.Items.Contains(s) ? 1 : 0,
                };
            var c = (Coll)i;
            var page = c.Items.Skip(offset).Take(count).Select(e => Json(e, u, host, inner)).ToList();
            return new
            {
                id = c.Id, type = c.Type, subtype = c.Subtype, title = c.Title, subtitle = c.Subtitle, contentLang = c.Lang,
                publishedYear = c.Year > 0 ? c.Year.ToString() : null,
                itemTypes = c.Items.Select(e => e.Type).Distinct().ToList(),
                thumbnailUrl = Image(c.Id, "50x50"), mediumImage = Image(c.Id, "300x300"), largeImage = Image(c.Id, "600x600"),
                lastUpdated = c.Updated > 0 ? c.Updated : (long?)null,
                total = c.Items.Count, count = page.Count, offset, items = page,
            };
        }

        /// <summary>A reply that lists the given items, a page of them.</summary>
        public object List(string id, string title, List<Item> all, User u, string host, int count, int offset, int inner = 0) =>
            Json(new Coll { Id = id, Type = "PACKAGE", Title = title, Items = all }, u, host, count, offset, inner);

        public object Journey(User u, string host, int count, int offset) => new
        {
            total = u.Journey.Count, count = u.Journey.Skip(offset).Take(count).Count(), offset,
            items = u.Journey.Skip(offset).Take(count).Select(j => new { type = j.Type, timestamp = j.Time, item = Json(j.Song, u, host) }),
        };

        public object Profile(User u, bool withToken) => new
        {
            uid = u.Uid, token = withToken ? u.Token : null, msisdn = u.Msisdn, name = u.Name, avatar = u.Avatar, lang = u.Lang, carrier = u.Carrier,
            songQuality = u.SongQuality, downloadQuality = u.DownloadQuality, contentLang = ContentLangs, selectedContentLangs = u.ContentLangs,
            notifications = u.Notifications, autoPlaylists = u.AutoPlaylists, status = true,
        };

        string StatusMessage(User u) => u.Subscribed ? "Active till " + u.Until.ToString("d MMM yyyy") : "Not subscribed";

        public object Subscription(User u) => new
        {
            status = u.Subscribed ? "SUBSCRIBED_PRE_REMINDER" : u.WasSubscribed ? "SUSPENDED" : "NEVER_SUBSCRIBED",
            headerMessage = (string)Pack["title"],
            message = u.Subscribed ? "Your pack is active." : "Subscribe to rent songs and play them offline.",
            buttonText = u.Subscribed ? "Manage" : "Subscribe",
            statusMessage = StatusMessage(u), statusMessageColor = u.Subscribed ? "#2ECC71" : "#E74C3C",
            daysToExpire = u.Subscribed ? (int)Math.Ceiling((u.Until - DateTime.UtcNow).TotalDays) : 0,
            expireTimestamp = u.Subscribed ? new DateTimeOffset(u.Until).ToUnixTimeMilliseconds() : 0,
            autoRenewalOn = u.Subscribed, price = (int)Pack["price"], packValidityInDays = (int)Pack["validityDays"], songsLimit = (int)Pack["songsLimit"],
        };

        public object Packs(User u) => new[]
        {
            new
            {
                title = (string)Pack["title"], price = (int)Pack["price"], songsLimit = (int)Pack["songsLimit"],
                validityTitle = (int)Pack["validityDays"] + " days", isPrimary = true, current = u.Subscribed ? 1 : 0, autoRenewalOn = u.Subscribed,
                status = StatusMessage(u), statusMessage = StatusMessage(u), statusMessageColor = u.Subscribed ? "#2ECC71" : "#E74C3C",
                validTill = u.Subscribed ? u.Until.ToString("d MMM yyyy") : null,
                subscriptionInfo = new { packInfoKeys = new[] { "Info", "Benefit", "Status" }, info = Pack["info"], benefit = Pack["benefit"], status = new[] { StatusMessage(u) } },
                subscribeUnsubscribe = !u.Subscribed ? null : new
                {
                    buttonText = "Unsubscribe", openPopUp = true, openWebView = false, okText = "Unsubscribe", cancelText = "Cancel",
                    line1 = "Stop the " + (string)Pack["title"] + "?", line2 = "Rented songs stop playing when the pack ends.",
                    url = "/music/v2/unsubscribe?pack=" + (string)Pack["id"],
                },
            },
        };

        /// <summary>A short 16-bit mono PCM WAV of the song's length: a plain tone, different for each song.</summary>
        public static byte[] Wav(Song song)
        {
            const int rate = 8000;
            var samples = rate * song.Duration;
            var hz = 220 + 20 * (song.Id.Sum(ch => ch) % 16);
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write("RIFF"u8); w.Write(36 + samples * 2); w.Write("WAVEfmt "u8);
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
            w.Write("data"u8); w.Write(samples * 2);
            for (var n = 0; n < samples; n++) w.Write((short)(6000 * Math.Sin(2 * Math.PI * hz * n / rate)));
            return ms.ToArray();
        }
    }
}
