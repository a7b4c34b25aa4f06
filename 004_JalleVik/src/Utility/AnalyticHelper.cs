/*
 * Records app usage events as JSON strings in a local table and uploads them to the server in
 * batches. Each public Set method fills an AnylyticsEventData with a timestamp, the user language,
 * an event type and a MetaData payload. It serializes that with Anylytics.AnylyticsJsonInString
 * and hands the string to SetAnalytics, which stores it and, when forceUpload is passed, starts an
 * upload at once. A DispatcherTimer made in the static constructor ticks every five seconds and
 * counts AppSetting.AnalyticsPushCount down, calling PushDataToServer when the count reaches zero.
 * The timed path and the forced path share the countdown, the _pushing flag and the table; a push
 * posts each pending row in turn and deletes only the rows the server accepts.
 */
using System;
using System.Collections.Generic;
using Windows.UI.Xaml;
using DataBaseManager;
using DataBaseManager.HelperClass;
using JalleVik.Api;
using JalleVik.Api.Anylytics;
using JalleVik.localDatabase.Helpers;
using JalleVik.localDatabase.Model;

namespace JalleVik.Utility
{
    /// <summary>
    /// All state lives in the two fields below and in AppSetting. The first call to any method runs
    /// the static constructor and starts the timer; using a constant does not, because const values
    /// are inlined where they are used.
    /// </summary>
    public static class AnalyticHelper
    {

        /// <summary>
        /// Drives the timed push. It is created and started once, in the static constructor, and is
        /// stopped only for the moment a tick takes to start a push.
        /// </summary>
        static DispatcherTimer _timer;
        /// <summary>
        /// True from the start of PushDataToServer until its last post has finished. The timer and
        /// forced uploads both check it.
        /// </summary>
        static bool _pushing;

        /// <summary>
        /// String values that go into event_type, screen_id or type. Inside this class LANG_CHANGED
        /// and APP_INSTALL are used as event types and DOWNLOADED and PURCHASED as screen ids; the
        /// other events write their literals inline.
        /// </summary>
        public const string LANG_CHANGED = "LANG_CHANGED";
        public const string RADIO = "RADIO";
        public const string PLAYLISTS = "PLAYLISTS";
        public const string LIKED_ITEMS = "LIKED_ITEMS";
        public const string BOUGHT_SONGS = "SONG_PURCHASE";
        public const string OFFLINE_SONGS = "OFFLINE_SONGS";
        public const string ABOUT_US = "ABOUT_US";
        public const string APP_TOUR = "APP_TOUR";
        public const string CREATE_PROFILE = "CREATE_PROFILE";
        public const string HOME = "HOME";
        public const string PLAYER = "PLAYER";
        public const string SONG_INFO = "SONG_INFO";
        public const string ALBUM = "ALBUM";
        public const string PLAYLIST = "PLAYLIST";
        public const string USER_PLAYLIST = "USER_PLAYLIST";
        public const string ARTIST = "ARTIST";
        public const string MOOD = "MOOD";
        public const string GENRE = "GENRE";
        public const string TRENDING_ARTIST = "TRENDING_ARTIST";
        public const string TRENDING_MOOD = "TRENDING_MOOD";
        public const string TRENDING_GENRE = "TRENDING_GENRE";
        public const string MODULE = "MODULE";
        public const string MY_MUSIC = "MY_MUSIC";
        public const string REGISTER = "REGISTER";
        public const string VERIFY_PIN = "VERIFY_PIN";
        public const string SEARCH = "SEARCH";
        public const string SETTINGS = "SETTINGS";
        public const string UNABLE_TO_REGISTER = "UNABLE_TO_REGISTER";
        public const string USER_ACCOUNT = "USER_ACCOUNT";
        public const string USER_JOURNEY = "USER_JOURNEY";
        public const string USER_PROFILE = "USER_PROFILE";
        public const string WEB_VIEW = "WEB_VIEW";
        public const string LANG_SELECTION = "LANG_SELECTION";
        public const string NOTIFICATIONS = "NOTIFICATIONS";
        public const string USER_LIKES = "USER_LIKES";
        public const string SEARCH_RESULT = "SEARCH_RESULT";
        public const string STREAMING_QUALITY = "STREAMING_QUALITY";
        public const string DOWNLOAD_QUALITY = "DOWNLOAD_QUALITY";
        public const string PROMO_CODE = "PROMO_CODE";
        public const string REGISTER_DIALOG = "REGISTER_DIALOG";
        public const string DOWNLOADED = "DOWNLOADED";
        public const string PURCHASED = "PURCHASED";
        public const string LIKED = "LIKED";
        public const string journey = "journey";
        public const string APP_INSTALL = "APP_INSTALL";
        public const string SONG_PLAYED_LONG = "SONG_PLAYED_LONG ";
        public const string SONG_COMPLETED = "SONG_COMPLETED ";
        public const string SONG_ENDED = "SONG_ENDED ";

        static AnalyticHelper()
        {
            _timer = new DispatcherTimer();
            // Each tick takes one from the count, so a count of n gives a push after about n × 5
            // seconds. For example, a count of 12 gives a push after one minute.
            _timer.Interval = new TimeSpan(0, 0, 5);

            _timer.Tick +=  (ss, ee) =>
            {
                // The count lives in AppSetting rather than in a field here, so PushDataToServer
                // can reset it to 240 or zero it to bring the next push forward.
                AppSetting.AnalyticsPushCount--;

                // The test is <= rather than ==, so a count that is already zero still fires on
                // the next tick. Zero becomes -1 and the push starts within five seconds.
                if (AppSetting.AnalyticsPushCount <= 0)
                {
                    // PushDataToServer is async void and returns here at its first await that has
                    // not yet completed, so the timer restarts while the upload is still running.
                    // Stop and Start also restart the five second interval from this point.
                    // Overlap is prevented by the _pushing flag, not by the stopped timer.
                    _timer.Stop();
                    PushDataToServer();
                    _timer.Start();
                }

            };

            _timer.Start();
        }

        /// <summary>
        /// The body is empty, but calling it runs the static constructor, and so starts the timer,
        /// if no other method of this class has been called yet.
        /// </summary>
        public static void Start()
        {

        }


        public static void ClickDownload(string lang, string id, string module_id, string screen_id)
        {
        }

        /// <summary>
        /// The event has priority 0 and is only queued, so it reaches the server on the next timed
        /// or forced push.
        /// </summary>
        public static void SetAppInstalled()
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.lang = AppSetting.UserLanguage;
            // Ticks of local time, counted in 100 ns units since 0001-01-01, not Unix time. Every
            // event built in this class is stamped the same way.
            data.timestamp = DateTime.Now.Ticks;
            data.event_type = APP_INSTALL;
            data.meta = new MetaData();
            // A fixed literal, so every install reports the same referrer.
            data.meta.referrer = "utm_source=microsoft&utm_medium=organic&utm_term=jallevik";
            data.priority = 0;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        /// <summary>
        /// The caller's version and build strings are copied into meta; the OS name and version are
        /// fixed literals. This event is uploaded at once.
        /// </summary>
        public static void SetAppStarted(string Appversion, string buildNumber)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "APP_STARTED";
            data.meta = new MetaData();
            data.meta.osname = "windows";
            data.meta.Appversion = Appversion;
            data.meta.buildNumber = buildNumber;
            data.meta.osversion = "8.1";
            data.priority = 1;
            SetAnalytics(Anylytics.AnylyticsJsonInString(data), true);
        }

        public static void SetAppLanguageChanged()
        {
            // The language is read when the event is built, so AppSetting.UserLanguage must
            // already hold the new value when this is called. No meta is attached.
            var data = new AnylyticsEventData
            {
                timestamp = DateTime.Now.Ticks,
                lang = AppSetting.UserLanguage,
                event_type = AnalyticHelper.LANG_CHANGED,
                priority = 0,
            };
            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        /// <summary>
        /// The status text is sent as given. The screen comes from AppSetting.ScreenId, not from an
        /// argument.
        /// </summary>
        public static void SetRegistrationFailed(String status)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.event_type = "REGISTRATION_FAILED";
            data.lang = AppSetting.UserLanguage;
            data.priority = 0;
            data.meta = new MetaData();
            data.meta.screen_id = AppSetting.ScreenId;
            data.meta.status = status;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        /// <summary>
        /// No priority or meta is set and the event is only queued, so it leaves on a later push.
        /// </summary>
        public static void SetAppClosed()
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "APP_CLOSED";

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        /// <summary>
        /// Both id and screen_id are read from AppSetting.ScreenId. The caller must update it
        /// before calling, or the previous screen is reported.
        /// </summary>
        public static void SetScreenOpen()
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "SCREEN_OPENED";
            data.meta = new MetaData();
            data.meta.id = DataBaseManager.HelperClass.AppSetting.ScreenId;
            data.meta.screen_id = DataBaseManager.HelperClass.AppSetting.ScreenId;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }


        /// <summary>
        /// This sends the same two fields as SetScreenOpen, so an open and a close for one screen
        /// carry matching ids only if AppSetting.ScreenId has not changed in between.
        /// </summary>
        public static void SetScreenClosed()
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "SCREEN_CLOSED";
            data.meta = new MetaData();
            data.meta.id = DataBaseManager.HelperClass.AppSetting.ScreenId;
            data.meta.screen_id = DataBaseManager.HelperClass.AppSetting.ScreenId;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }


        /// <summary>
        /// The argument order (screen, type, module, id) differs from the order the fields are
        /// written. Swapping arguments at a call site silently mislabels the click.
        /// </summary>
        public static void SetItemClicked(string screenid, string type, string moduleid, string id)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "CLICK";
            data.priority = 0;
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.type = type;//Type to Log        
            data.meta.module_id = moduleid;
            data.meta.screen_id = screenid;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        public static void SetDownloadItemClicked(string screenid, string type, string moduleid, string id)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "CLICK";
            data.priority = 0;
            data.meta = new MetaData();
            // As in SetItemClicked, the item id goes into meta.id, and the screen goes only into
            // screen_id.
            data.meta.id = id;
            data.meta.type = type;//Type to Log        
            data.meta.module_id = moduleid;
            data.meta.screen_id =  screenid;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        /// <summary>
        /// A CLICK event from the player. The optional fields are added only when their argument is
        /// non-empty, so absent ones stay at MetaData's defaults, and no type is set.
        /// </summary>
        public static void SetMusicPlayerItemClicked(string screenid, string moduleid, string id,
            string songid, string songduration, string playerstatus,
            string shufflestatus, string repeatstatus)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "CLICK";
            data.priority = 0;
            data.meta = new MetaData();

            data.meta.id = id;
            data.meta.module_id = moduleid;
            data.meta.screen_id =screenid;

            // player_song_id is written whenever a status or a duration is given. With neither,
            // the song id is not sent at all.
            if (!string.IsNullOrEmpty(playerstatus))
            {
                data.meta.player_status = playerstatus;
                data.meta.player_song_id = songid;
            }

            if (!string.IsNullOrEmpty(songduration))
            {

                // Keeps only the text before the first dot. For example, "183.52" becomes "183"
                // and "00:03:05.123" becomes "00:03:05"; a value with no dot is sent unchanged.
                data.meta.played_duration = songduration.Split('.')[0];
                data.meta.player_song_id = songid;

            }
            if (!string.IsNullOrEmpty(repeatstatus))
            {
                data.meta.repeat_status = repeatstatus;

            }
            if (!string.IsNullOrEmpty(shufflestatus))
            {
                data.meta.shuffle_status = shufflestatus;

            }
            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        /// <summary>
        /// A click on a search result. It carries the keyword that led to it, and meta.id holds the
        /// screen id.
        /// </summary>
        public static void SetSearchItemClicked(string screenid, string type, string keyword, string id)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "CLICK";
            data.priority = 0;
            data.meta = new MetaData();
            data.meta.id = screenid;
            data.meta.type = type;//Type to Log        
            data.meta.keyword = keyword;
            data.meta.screen_id =screenid;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }


        /// <summary>
        /// The screen is taken from the argument rather than from AppSetting.ScreenId, and it fills
        /// both id and screen_id.
        /// </summary>
        public static void SetAppBackground(string screenid)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "APP_BACKGROUND";
            data.priority = 0;
            data.meta = new MetaData();
            data.meta.id = screenid;
            data.meta.screen_id = screenid;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        /// <summary>
        /// Duration and url are sent as passed, with no unit conversion. The stream flag tells
        /// streaming requests apart from the others.
        /// </summary>
        public static void SetRequestTime(string url, int duration, bool isStream)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "REQUEST_TIME";
            data.priority = 0;
            data.meta = new MetaData();
            data.meta.url = url;
            data.meta.duration = duration;
            data.meta.stream = isStream;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        public static void SetSongPlayed(string id, string type, bool isOffline, bool isRadio)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "SONG_PLAYED";
            data.priority = 0;
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.type = type;
            data.meta.offline = isOffline;
            // Radio is set only when true, so non-radio plays leave the field at MetaData's
            // default instead of writing false.
            if (isRadio)
                data.meta.radio = isRadio;


            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        /// <summary>
        /// The same payload as SetSongPlayed, plus the played duration and a fixed sq value of "m".
        /// </summary>
        public static void SetSongPlayedLong(string id, string type, bool isOffline, bool isRadio, int druation)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "SONG_PLAYED_LONG";
            data.priority = 0;
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.type = type;
            data.meta.offline = isOffline;
            data.meta.duration = druation;
            data.meta.sq = "m";
            if (isRadio)
                data.meta.radio = isRadio;


            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        /// <summary>
        /// A successful page load, with its url and duration. SetWebPageFailed below adds
        /// error_code to the same shape.
        /// </summary>
        public static void SetWebPageLoaded(string url, int duration)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "PAGE_LOADED";
            data.priority = 0;
            data.meta = new MetaData();
            data.meta.url =  url;
            data.meta.duration = duration;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        public static void SetWebPageFailed(string url, int duration, int error_code)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "PAGE_FAILED";
            data.priority = 0;
            data.meta = new MetaData();
            data.meta.url = url;
            data.meta.duration = duration;
            data.meta.error_code = error_code;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        /// <summary>
        /// The list is serialized before this method returns, so the caller may change or reuse it
        /// afterwards without affecting the event.
        /// </summary>
        public static void SetItemQueued(String screenid, System.Collections.Generic.List<String> ids)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "ITEM_QUEUED";
            data.priority = 0;
            data.meta = new MetaData();
            data.meta.ids = ids;
            data.meta.screen_id = screenid;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        public static void SetItemSearch(String keyword)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "ITEM_SEARCH";
            data.priority = 0;
            data.meta = new MetaData();
            data.meta.keyword = keyword;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        /// <summary>
        /// The id is added only when a song id is given, so sharing something other than a song
        /// sends channel, screen and type alone.
        /// </summary>
        public static void SetItemShared(String channel, string screen_id, string songid, string type)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "ITEM_SHARED";
            data.priority = 0;
            data.meta = new MetaData();
            data.meta.channel = channel;
            data.meta.screen_id = screen_id;
            data.meta.type = type;
            if (!string.IsNullOrEmpty(songid))
            {
                data.meta.id = songid;
            }

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        /// <summary>
        /// Only the song id is sent, with no type. Compare SetSongEnded, which also sets type.
        /// </summary>
        public static void SetSongComplted(string SongId)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "SONG_COMPLETED";
            data.priority = 0;

            data.meta = new MetaData();
            data.meta.id = SongId;
            SetAnalytics(Anylytics.AnylyticsJsonInString(data));

        }

        /// <summary>
        /// The type here is "SONG" in capitals, while the removal and deletion events below use
        /// "song". The values are stored as they are written.
        /// </summary>
        public static void SetSongEnded(string SongId)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.event_type = "SONG_ENDED";
            data.priority = 0;

            data.meta = new MetaData();
            data.meta.id = SongId;
            data.meta.type = "SONG";
            SetAnalytics(Anylytics.AnylyticsJsonInString(data));

        }

        /// <summary>
        /// Fixed type "song" and screen DOWNLOADED. Like the other priority 1 events below, it is
        /// uploaded at once.
        /// </summary>
        public static void SetRemoveSongAllDownload(string id)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 1;
            data.event_type = "ITEM_REMOVED";
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.type = "song";
            data.meta.screen_id = DOWNLOADED;
            SetAnalytics(Anylytics.AnylyticsJsonInString(data),true);
        }

        /// <summary>
        /// Visibility is always 0 here. The item list is serialized immediately, as in
        /// SetItemQueued, and autoCreated records whether the playlist was made automatically.
        /// </summary>
        public static void SetCreatePlayList(string id, string title, string type, bool autoPlaylist, List<string> items, string screenid)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 1;
            data.event_type = "USER_PLAYLIST_CREATED";
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.title = title;
            data.meta.autoCreated = autoPlaylist;
            data.meta.type = type;
            data.meta.visibility = 0;
            data.meta.items = items;
            data.meta.screen_id = screenid;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data), true);

        }

        /// <summary>
        /// The same payload as SetCreatePlayList without autoCreated. The items are the songs being
        /// added.
        /// </summary>
        public static void SetAddSongsInPlaylist(string id, string title, string type, List<string> items, string screenid)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 1;
            data.event_type = "USER_PLAYLIST_ADD_SONGS";
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.title = title;
            data.meta.type = type;
            data.meta.visibility = 0;
            data.meta.items = items;
            data.meta.screen_id = screenid;
            SetAnalytics(Anylytics.AnylyticsJsonInString(data), true);

        }

        /// <summary>
        /// The same shape as SetAddSongsInPlaylist, with the items being the songs removed.
        /// </summary>
        public static void SetRemoveSongsFromPlaylist(string id, string title, string type, List<string> items, string screenid)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 1;
            data.event_type = "USER_PLAYLIST_REMOVE_SONGS";
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.title = title;
            data.meta.type = type;
            data.meta.visibility = 0;
            data.meta.items = items;
            data.meta.screen_id = screenid;
            SetAnalytics(Anylytics.AnylyticsJsonInString(data), true);

        }

        /// <summary>
        /// Only id, type, visibility and screen are sent, with no title or items.
        /// </summary>
        public static void SetDeletePlaylist(string id, string type, string screenid)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 1;
            data.event_type = "USER_PLAYLIST_DELETED";
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.type = type;
            data.meta.visibility = 0;
            data.meta.screen_id = screenid;
            SetAnalytics(Anylytics.AnylyticsJsonInString(data), true);


        }

        /// <summary>
        /// The event type is ITEM_DELETED, with fixed type "song" and screen PURCHASED. It is
        /// uploaded at once.
        /// </summary>
        public static void SetPurchasedDelete(string id)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 1;
            data.event_type = "ITEM_DELETED";
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.type = "song";
            data.meta.visibility = 0;
            data.meta.screen_id = PURCHASED;
            SetAnalytics(Anylytics.AnylyticsJsonInString(data), true);
        }

        /// <summary>
        /// A like and the unlike below use the same fields, so the server can pair them by id and
        /// type.
        /// </summary>
        public static void SetLike(string id, string type, string screenid)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 1;
            data.event_type = "ITEM_LIKED";
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.type = type;
            data.meta.screen_id = screenid;


            SetAnalytics(Anylytics.AnylyticsJsonInString(data), true);

        }
        public static void SetUnLike(string id, string type, string screenid)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 1;
            data.event_type = "ITEM_UNLIKED";
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.type = type;
            data.meta.screen_id = screenid;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data), true);
        }

        /// <summary>
        /// The three renting events (started, done, failed) are all uploaded at once. The completed
        /// one carries no screen id.
        /// </summary>
        public static void SetItemRentedStarted(string id, string type, string screenid)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 1;
            data.event_type = "ITEM_RENTING_STARTED";
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.type = type;
            data.meta.screen_id = screenid;


            SetAnalytics(Anylytics.AnylyticsJsonInString(data), true);

        }

        public static void SetItemRented(string id, string type)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 1;
            data.event_type = "ITEM_RENTED";
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.type = type;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data), true);

        }
        public static void SetItemRentedFailed(string id, string type, string screenid)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 1;
            data.event_type = "ITEM_RENTING_FAILED";
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.type = type;
            data.meta.screen_id = screenid;
            SetAnalytics(Anylytics.AnylyticsJsonInString(data), true);

        }

        /// <summary>
        /// The three download events (started, done, failed) are all uploaded at once. Only the
        /// started event carries a screen id.
        /// </summary>
        public static void SetItemDownloadStarted(string id, string screenid)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 1;
            data.event_type = "ITEM_DOWNLOAD_STARTED";
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.screen_id = screenid;


            SetAnalytics(Anylytics.AnylyticsJsonInString(data), true);
        }

        public static void SetItemDownloaded(string id)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 1;
            data.event_type = "ITEM_DOWNLOADED";
            data.meta = new MetaData();
            data.meta.id = id;


            SetAnalytics(Anylytics.AnylyticsJsonInString(data), true);

        }

        /// <summary>
        /// The priority is 0, yet the event is passed with forceUpload true, so it is sent at once.
        /// The screen is read from AppSetting.ScreenId.
        /// </summary>
        public static void SetRegistrattion_Abandoned()
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 0;
            data.event_type = "REGISTRATION_ABANDONED";
            data.meta = new MetaData();
            data.meta.screen_id = AppSetting.ScreenId;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data), true);
        }

        public static void SetItemDownloadedFailed(string id)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 1;
            data.event_type = "ITEM_DOWNLOADING_FAILED";
            data.meta = new MetaData();
            data.meta.id = id;


            SetAnalytics(Anylytics.AnylyticsJsonInString(data), true);
        }

        /// <summary>
        /// A CLICK event whose module_id is fixed to "NOTIFICATION" and which has no screen id. It
        /// is only queued.
        /// </summary>
        public static void SetNotificationClick(string id)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 0;
            data.event_type = "CLICK";
            data.meta = new MetaData();
            data.meta.id = id;
            data.meta.module_id = "NOTIFICATION";

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        /// <summary>
        /// The screen is read from AppSetting.ScreenId, as in SetUserProfileEdited below. Both
        /// events are only queued.
        /// </summary>
        public static void SetUserProfileCreated()
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 0;
            data.event_type = "USER_PROFILE_CREATED";
            data.meta = new MetaData();
            data.meta.screen_id = AppSetting.ScreenId;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        public static void SetUserProfileEdited()
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 0;
            data.event_type = "USER_PROFILE_EDITED";
            data.meta = new MetaData();
            data.meta.screen_id = AppSetting.ScreenId;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        /// <summary>
        /// A received notification, and below it a read notification, which is sent with event type
        /// NOTIFICATION_SHOWN. Both are keyed by the notification id alone.
        /// </summary>
        public static void SetNotificationReceived(string id)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 0;
            data.event_type = "NOTIFICATION_RECEIVED";
            data.meta = new MetaData();
            data.meta.id = id;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        public static void SetNotificationRead(string id)
        {
            AnylyticsEventData data = new AnylyticsEventData();
            data.timestamp = DateTime.Now.Ticks;
            data.lang = AppSetting.UserLanguage;
            data.priority = 0;
            data.event_type = "NOTIFICATION_SHOWN";
            data.meta = new MetaData();
            data.meta.id = id;

            SetAnalytics(Anylytics.AnylyticsJsonInString(data));
        }

        /// <summary>
        /// Every event is written to the local table first, so it is kept even if the upload fails
        /// or the app closes. With forceUpload the event just written goes out in the same push,
        /// together with everything else that is queued; while another push is still running, it
        /// goes out in a push on the next timer tick.
        /// </summary>
        private static void SetAnalytics(string info, bool forceUpload = false)
        {
            // A new DatabaseHelperClass is made for each call, as everywhere in this class; no
            // helper instance is kept between calls.
            new DatabaseHelperClass().InsertTempAnalytics(new TempAnalytics(info));

            if (forceUpload)
            {
               // PushDataToServer is async void, so the caller is not held up by the upload and
               // cannot catch exceptions thrown from it.
               PushDataToServer();
            }
        }

        /// <summary>
        /// The count is reset to 240 before the first await. This holds for both timed and forced
        /// pushes, so the 20 minute countdown restarts after every push. A push asked for while
        /// another is running sets the count to 0 instead, so the timer pushes on its next tick.
        /// </summary>
        private async static void PushDataToServer()
        {
            // A second push while one is still posting would read the same rows and post them
            // again; it is left to the next timer tick instead.
            if (_pushing)
            {
                // With the count at zero, the next tick makes it -1, and the <= test then starts a
                // push within five seconds, once this one has cleared the flag.
                AppSetting.AnalyticsPushCount = 0;
                return;
            }
            // The flag is set before the first await, so any call that arrives while the awaits
            // below are pending sees it and backs off.
            _pushing = true;
            // Because the count is reset before the awaits, ticks during a long upload count down
            // from 240 and cannot start a timed push too early.
            AppSetting.AnalyticsPushCount = 240;

            // Rows returned here are copied into the temp table so they take part in this push; a
            // null result means there is nothing to add.
            var analyticsFromInMemory = await new ItemDataHelper().ReadAnalyticFromFile();
            if (analyticsFromInMemory != null)
            {
                foreach (var item in analyticsFromInMemory)
                {
                    new DatabaseHelperClass().InsertTempAnalytics(new TempAnalytics(item));
                }
            }

            new DatabaseHelperClass().PushTempAnalyticsForProcessing(DateTime.Now);
            // The rows to post are read after PushTempAnalyticsForProcessing has been called with
            // the current time. A null result skips the posting loop but still clears the flag
            // below.
            var anayticsInDb = new DatabaseHelperClass().GetAnalyticToPush();
            if (anayticsInDb != null)
            {
                foreach (var item in anayticsInDb)
                {
                    if (item != null)
                    {
                        // Each row is posted and awaited in turn, with its Id as a string and its
                        // stored Data as the body. The token and uid come from
                        // AppSetting.UserProfile, so a profile must be set before any push runs.
                        var status = await new Api.MethodClass.UserContent().postStat(AppSetting.UserLanguage, AppSetting.UserProfile.Token, AppSetting.UserProfile.Uid, item.Id.ToString(), item.Data, new System.Threading.CancellationTokenSource());
                        if (status.ResponseStatus)
                        {
                            // Only accepted rows are removed. A row whose post fails stays in the
                            // table and is tried again on a later push.
                            new DatabaseHelperClass().RemovedAnalyticToPushed(item);
                        }

                    }
                }
            }
            // The flag is cleared only after every row has been posted, so a push of n rows holds
            // it for n sequential posts.
            _pushing = false;

        }


    }
}
