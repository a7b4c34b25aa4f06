// Replaces the music service that 003_JalleVikApi calls: a small local stand-in that answers only the endpoints 003 uses.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace MusicServer
{
    public static class Server
    {
        public static void Main(string[] args) => Build(args).Run();

        /// <summary>
        /// The service on 127.0.0.1, at the port --urls names (5080 when none is given; 0 takes a free one).
        /// The catalogue is read from catalogue.json beside the program.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            var port = new Uri((builder.Configuration["urls"] ?? "http://127.0.0.1:5080").Split(';')[0]).Port;
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull);
            var music = new Music(Path.Combine(AppContext.BaseDirectory, "catalogue.json"));
            builder.Services.AddSingleton(music);
            var app = builder.Build();

            // One request at a time, so the records need no locks. A signed request (x-bsy-utkn = uid:signature) must
            // verify with the user's token, or it is refused.
            var gate = new SemaphoreSlim(1);
            app.Use(async (c, next) =>
            {
                await gate.WaitAsync();
                try
                {
                    var sign = c.Request.Headers["x-bsy-utkn"].ToString();
                    if (sign.Length > 0)
                    {
                        c.Request.EnableBuffering();
                        var body = await new StreamReader(c.Request.Body, leaveOpen: true).ReadToEndAsync();
                        c.Request.Body.Position = 0;
                        var target = c.Features.Get<IHttpRequestFeature>().RawTarget;
                        var user = music.Verify(sign, c.Request.Method + target + body, c.Request.Method + "http://" + c.Request.Host + target + body);
                        if (user == null) { c.Response.StatusCode = 401; return; }
                        c.Items["user"] = user;
                    }
                    await next(c);
                }
                finally { gate.Release(); }
            });

            var api = app.MapGroup("/music/v2");
            // Calls about the user's own data must be signed.
            var my = api.MapGroup("").AddEndpointFilter(async (f, next) => Me(f.HttpContext) != null ? await next(f) : Results.Unauthorized());

            // Account
            api.MapGet("/account", (HttpContext c) => new { msisdn = music.NumberOf(c.Request.Headers["x-bsy-did"].ToString().Split('/')[0]) });
            api.MapPost("/account", (HttpContext c, JsonObject b, string lang) =>
            {
                var u = music.SignIn(Me(c), (string)b["deviceid"], (string)b["msisdn"], (string)b["otp"]);
                if (u == null) return Results.BadRequest();
                u.Lang = string.IsNullOrEmpty(lang) ? "en" : lang;
                u.DeviceKey = (string)b["devicekey"] ?? u.DeviceKey;
                u.Carrier = string.IsNullOrEmpty((string)b["carrier"]) ? u.Carrier : (string)b["carrier"];
                return Results.Ok(music.Profile(u, true));
            });
            api.MapPost("/account/otp", (JsonObject b) => SendCode(music, b, false));
            api.MapPost("/account/requestOtpCall", (JsonObject b) => SendCode(music, b, true));
            my.MapGet("/account/profile", (HttpContext c) => music.Profile(Me(c), false));
            my.MapPost("/account/profile", (HttpContext c, JsonObject b) =>
            {
                var u = Me(c);
                u.DeviceKey = (string)b["devicekey"] ?? u.DeviceKey;
                u.Name = (string)b["name"] ?? u.Name;
                u.SongQuality = (string)b["songQuality"] ?? u.SongQuality;
                u.DownloadQuality = (string)b["downloadQuality"] ?? u.DownloadQuality;
                u.AutoPlaylists = (bool?)b["autoPlaylists"] ?? u.AutoPlaylists;
                u.Notifications = (bool?)b["notifications"] ?? u.Notifications;
                // An empty list (the client sends one with every change that is not a language choice) keeps the languages.
                if (b["contentLang"] is JsonArray langs && langs.Count > 0) u.ContentLangs = langs.Select(l => (string)l).Where(music.ContentLangs.Contains).ToList();
                return music.Profile(u, false);
            });
            my.MapPost("/account/avatar", (HttpContext c, JsonObject b) => new { uid = Me(c).Uid, avatar = Me(c).Avatar = (string)b["avatar"] });
            api.MapGet("/config", (HttpContext c) => new
            {
                subscription = Me(c) == null ? null : music.Subscription(Me(c)),
                profile = Me(c) == null ? null : music.Profile(Me(c), false),
                versionConfig = new { updateAvailableTitle = "Update available", updateAvailableMessage = "A newer version of the app is available." },
                enableRestoreButton = false,
            });

            // Billing: always as the records stand; nothing here makes a user paid.
            my.MapGet("/account/musicsubscriptionstatus", (HttpContext c) => music.Subscription(Me(c)));
            my.MapGet("/account/packs", (HttpContext c) => music.Packs(Me(c)));
            my.MapPost("/account/promocode", (JsonObject b) => new { title = "Promo code", message = "The promo code " + (string)b["promoCode"] + " is not valid.", gotoAccountScreen = false });
            my.MapGet("/unsubscribe", (HttpContext c) =>
            {
                var u = Me(c);
                var was = u.Subscribed;
                u.Subscribed = false;
                return new { uid = u.Uid, headerMessage = (string)music.Pack["title"], resultLine1 = was ? "Your pack has been stopped." : "You have no active pack.", resultLine2 = "You can subscribe again at any time." };
            });

            // Catalogue
            api.MapGet("/featured", (HttpContext c, string contentLang) =>
                music.List("featured", "Featured", music.Featured(contentLang), Me(c), Host(c), int.MaxValue, 0, int.MaxValue));
            // The signed-in user's own playlists and collections are content too (the app queues from them).
            api.MapGet("/content", (HttpContext c, string id, string type, int count = 0, int offset = 0) =>
                (music.Get(type, id) ?? Mine(Me(c), id)) is Item i ? Results.Ok(music.Json(i, Me(c), Host(c), count, offset)) : Results.NotFound());
            api.MapGet("/radios", (HttpContext c, string detailed, int count = 10, int offset = 0) =>
                music.List("radios", "Radios", music.All("RADIO"), Me(c), Host(c), count, offset, detailed == "true" ? int.MaxValue : 0));
            api.MapGet("/trendingartists", (HttpContext c, int count = 10, int offset = 0) =>
                music.List("bsb_artists", "Trending Artists", music.TrendingArtists(), Me(c), Host(c), count, offset));
            api.MapGet("/moods", (HttpContext c, int count = 10, int offset = 0) =>
                music.List("bsb_moods", "Moods", music.All("MOOD"), Me(c), Host(c), count, offset));
            api.MapGet("/unisearch", (HttpContext c, string q) =>
            {
                music.Searched(q);
                var groups = new[] { "SONG", "ALBUM", "PLAYLIST", "ARTIST" }
                    .Select(t => (Item)new Coll { Id = t, Type = "PACKAGE", Subtype = "Search", Title = t + "S", Subtitle = "See more " + t.ToLower() + "s", Items = music.Find(q ?? "", t) })
                    .Where(g => ((Coll)g).Items.Count > 0).ToList();
                return music.List(q, q, groups, Me(c), Host(c), groups.Count, 0, 5);
            });
            api.MapGet("/search", (HttpContext c, string q, string filter, int count = 10, int offset = 0) =>
                music.List(filter, q, music.Find(q ?? "", (filter ?? "SONG").ToUpperInvariant()), Me(c), Host(c), count, offset));
            api.MapGet("/popularsearches", (HttpContext c) => music.List("popular", "Popular Searches", music.PopularSearches(), Me(c), Host(c), 10, 0));

            // The user's music
            my.MapGet("/mymusic", (HttpContext c, int count = 50) => MyMusic(music, c, true, count));
            my.MapGet("/collections", (HttpContext c) => MyMusic(music, c, false, 0));
            my.MapGet("/playlists", (HttpContext c, string id, int count = 10, int offset = 0) =>
                string.IsNullOrEmpty(id) ? Results.Ok(music.Json(Me(c).Playlists, Me(c), Host(c), count, offset))
                : Me(c).Playlists.Items.Find(p => p.Id == id) is Item p ? Results.Ok(music.Json(p, Me(c), Host(c), count, offset)) : Results.NotFound());
            my.MapGet("/rentals", (HttpContext c, int count = 10, int offset = 0) => music.Json(Me(c).Rentals, Me(c), Host(c), count, offset));
            my.MapGet("/favorites", (HttpContext c, int count = 10, int offset = 0) => music.Json(Me(c).Favorites, Me(c), Host(c), count, offset));
            my.MapGet("/downloads", (HttpContext c, int count = 10, int offset = 0) => music.Json(Me(c).Downloads, Me(c), Host(c), count, offset));
            my.MapGet("/rentedids", (HttpContext c, string id, string type) =>
            {
                var item = music.Get(type, id);
                if (item == null) return Results.NotFound();
                var songs = item is Coll coll ? coll.Items : new[] { item }.ToList();
                return Results.Ok(new { rentedIds = songs.Where(Me(c).Rentals.Items.Contains).Select(s => s.Id) });
            });
            my.MapGet("/journey", (HttpContext c, int count = 10, int offset = 0) => music.Journey(Me(c), Host(c), count, offset));
            my.MapPost("/stats", (HttpContext c, JsonObject b) =>
            {
                foreach (var e in b["events"] as JsonArray ?? new JsonArray()) music.Record(Me(c), e);
                return new { status = "ok", statId = (string)b["id"] };
            });

            // Streams: streaming is free, renting needs an active pack; the URL handed back serves the audio.
            my.MapGet("/song/stream", (HttpContext c, string id) =>
                music.Get("SONG", id) is Song s ? Results.Ok(new { success = true, code = 0, format = "wav", url = Music.MediaUrl(Host(c), s.Id) }) : Results.NotFound());
            my.MapGet("/song/rent", (HttpContext c, string id) =>
            {
                if (music.Get("SONG", id) is not Song s) return Results.NotFound();
                if (!Me(c).Subscribed) return Results.Ok(new { success = false, code = 0, line1 = "Renting songs needs an active pack." });
                music.Rent(Me(c), s);
                return Results.Ok(new { success = true, code = 0, format = "wav", url = Music.MediaUrl(Host(c), s.Id) });
            });
            my.MapGet("/hellotune/purchase", (HttpContext c, string id) =>
            {
                if (music.Get("SONG", id) is not Song s) return Results.NotFound();
                if (!Me(c).Subscribed) return Results.Ok(new { success = false, code = 0, line1 = "Hello tunes need an active pack." });
                Me(c).HelloTune = s.Id;
                return Results.Ok(new { success = true, code = 2, line1 = s.Title + " is your hello tune." });
            });
            api.MapGet("/media/{id}.wav", (string id) =>
                music.Get("SONG", id) is Song s ? Results.Bytes(Music.Wav(s), "audio/wav", enableRangeProcessing: true) : Results.NotFound());
            return app;
        }

        static User Me(HttpContext c) => c.Items["user"] as User;

        static Item Mine(User u, string id) =>
            u == null ? null : new Item[] { u.Rentals, u.Downloads, u.Favorites }.Concat(u.Playlists.Items).FirstOrDefault(i => i.Id == id);

        /// <summary>This server's own address, as the request reached it.</summary>
        static string Host(HttpContext c) => "http://" + c.Request.Host;

        static IResult SendCode(Music music, JsonObject b, bool byCall)
        {
            var msisdn = (string)b["msisdn"];
            var code = music.SendCode(msisdn, byCall);
            if (code == null) return Results.BadRequest();
            // The stand-in's SMS and call: the code is told on the console.
            Console.WriteLine((byCall ? "call to " : "SMS to ") + msisdn + ": code " + code);
            return Results.Ok(new { msisdn, status = true });
        }

        static object MyMusic(Music music, HttpContext c, bool all, int count)
        {
            var u = Me(c);
            var journey = new Coll { Id = "journey", Type = "PACKAGE", Title = "Music History", Items = u.Journey.Select(j => (Item)j.Song).ToList() };
            var sections = all ? new Item[] { u.Rentals, u.Downloads, u.Favorites, u.Playlists, journey } : new Item[] { u.Favorites, u.Downloads, u.Rentals };
            return music.List(all ? "mymusic" : "collections", all ? "My Music" : "Collections", sections.ToList(), u, Host(c), sections.Length, 0, count);
        }
    }
}
