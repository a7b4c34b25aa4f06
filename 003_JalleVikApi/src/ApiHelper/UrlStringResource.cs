/*
 * Lists API endpoint paths as constants, each a relative path of the kind the PostRequestHelper
 * methods take as url. There it is resolved against ApiUtility.m_base_url and also becomes part of
 * the signed text. Because these are const, their values are copied into calling code at compile
 * time, so other assemblies must be rebuilt to see a change.
 */
namespace JalleVik.Api.ApiHelper
{
    public class UrlStringResource
    {
        /// <summary>
        /// Each path starts with '/', so resolving it against a base address keeps only the base's
        /// scheme, host and port. Any path the base holds is dropped: a base whose path is /api
        /// loses /api.
        /// </summary>
        public const string account = "/music/v2/account";
        public const string otp = "/music/v2/account/otp";
        public const string profile = "/music/v2/account/profile";
        public const string avatar = "/music/v2/account/avatar";
        public const string musicsubscriptionstatus = "/music/v2/account/musicsubscriptionstatus";
        public const string packs = "/music/v2/account/packs";
        public const string requestOtpCall = "/music/v2/account/requestOtpCall";
        public const string config = "/music/v2/config";
        public const string chromecast = "/music/v2/account/chromecast";
        public const string promocode = "/music/v2/account/promocode";
        public const string playlists = "/music/v2/playlists";
        public const string journey = "/music/v2/journey";
        public const string favorites = "/music/v2/favorites";
        public const string mymusic = "/music/v2/mymusic";
        public const string notifications = "/music/v2/notifications";
        public const string rentals = "/music/v2/rentals";
        public const string downloads = "/music/v2/downloads";
        public const string rentedids = "/music/v2/rentedids";
        public const string featured = "/music/v2/featured";
        public const string content = "/music/v2/content";
        public const string radios = "/music/v2/radios";
        public const string trendingartists = "/music/v2/trendingartists";
        public const string moods = "/music/v2/moods";
        public const string unisearch = "/music/v2/unisearch";
        public const string search = "/music/v2/search";
        public const string popularsearches = "/music/v2/popularsearches";
        public const string cscgw = "/music/v2/cscgw";
        public const string crcgw = "/music/v2/crcgw";
        /// <summary>
        /// Nested under cscgw, just as crcgwalbum is nested under crcgw. Each is a separate
        /// literal, so changing the parent constant does not change these.
        /// </summary>
        public const string cscgwsong = "/music/v2/cscgw/song";
        public const string crcgwalbum = "/music/v2/crcgw/album";
        public const string subscribepack = "/music/v2/account/subscribepack";
        public const string subscription = "/music/v2/account/subscription";
        /// <summary>
        /// Unlike subscribepack and subscription, this path sits outside /account.
        /// </summary>
        public const string unsubscribe = "/music/v2/unsubscribe";
        public const string stats = "/music/v2/stats";
        public const string collections = "/music/v2/collections";
    }
}
