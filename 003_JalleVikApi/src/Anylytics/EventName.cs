namespace JalleVik.Api.Anylytics
{
    /// <summary>
    /// Each value is the exact event name sent to analytics, so renaming a value splits reports
    /// between old and new names even if every caller compiles unchanged.
    /// </summary>
    public static class EventName
    {
        // User Profile Events
        /// <summary>
        /// When a user finished editing the profile, this event should be fired with appropriate attributes 
        /// (name, dob, music preferences, image added, etc)
        /// </summary>
        public const string USER_PROFILE_EDITED = "USER_PROFILE_EDITED";
        /// <summary>
        /// When a user finished the profile edit process, this event should be fired with appropriate attributes 
        /// (telco_profile, profile_complete, name_filled, dob_filled, 
        /// profile_pic_added, music preferences filled, etc)
        /// </summary>
        public const string USER_PROFILE_CREATED = "USER_PROFILE_CREATED";

        // Registration Error Events
        /// <summary>
        /// When a user leaves the app open on the login screen.
        /// </summary>
        public const string REGISTRATION_ABANDONED = "REGISTRATION_ABANDONED";
        /// <summary>
        /// When a user failed to login.
        /// </summary>
        public const string REGISTRATION_FAILED = "REGISTRATION_FAILED";

        // UI elements clicks events
        public const string LANG_CHANGED = "LANG_CHANGED";
        public const string ITEM_SEARCH = "ITEM_SEARCH";

        // App Flow Events
        public const string APP_STARTED = "APP_STARTED";
        public const string APP_CLOSED = "APP_CLOSED";
        public const string APP_BACKGROUND = "APP_BACKGROUND";
        public const string SCREEN_OPENED = "SCREEN_OPENED";
        public const string SCREEN_CLOSED = "SCREEN_CLOSED";
        public const string PAGE_LOADED = "PAGE_LOADED";
        public const string PAGE_FAILED = "PAGE_FAILED";

        // Playlist Events
        public const string USER_PLAYLIST_CREATED = "USER_PLAYLIST_CREATED";
        public const string USER_PLAYLIST_UPDATED = "USER_PLAYLIST_UPDATED";
        public const string USER_PLAYLIST_DELETED = "USER_PLAYLIST_DELETED";
        public const string USER_PLAYLIST_ADD_SONGS = "USER_PLAYLIST_ADD_SONGS";
        public const string USER_PLAYLIST_REMOVE_SONGS = "USER_PLAYLIST_REMOVE_SONGS";

        // Notification Events
        public const string CLICK = "CLICK";
        public const string NOTIFICATION_RECEIVED = "NOTIFICATION_RECEIVED";
        /// <summary>
        /// The constant name and its value differ: code using NOTIFICATION_READ reports the string
        /// "NOTIFICATION_SHOWN", so any report filtering on that event must use the value, not the
        /// name.
        /// </summary>
        public const string NOTIFICATION_READ = "NOTIFICATION_SHOWN";

        // Item Events
        public const string SONG_PLAYED = "SONG_PLAYED";
        public const string ITEM_QUEUED = "ITEM_QUEUED";
        public const string ITEM_DELETED = "ITEM_DELETED";
        public const string ITEM_LIKED = "ITEM_LIKED";
        public const string ITEM_UNLIKED = "ITEM_UNLIKED";
        public const string ITEM_SHARED = "ITEM_SHARED";
        public const string ITEM_RENTING_STARTED = "ITEM_RENTING_STARTED";
        public const string ITEM_RENTED = "ITEM_RENTED";
        public const string ITEM_REMOVED = "ITEM_REMOVED";
        public const string ITEM_DOWNLOAD_STARTED = "ITEM_DOWNLOAD_STARTED";
        public const string ITEM_DOWNLOADED = "ITEM_DOWNLOADED";
        public const string ITEM_RENTING_FAILED = "ITEM_RENTING_FAILED";
        public const string ITEM_DOWNLOADING_FAILED = "ITEM_DOWNLOADING_FAILED";
        public const string RADIO_STARTED = "RADIO_STARTED";
        public const string RADIO_STOPPED = "RADIO_STOPPED";
        /// <summary>
        /// REQUEST_TIME and SOS sit among the item events but name no item action.
        /// </summary>
        public const string REQUEST_TIME = "REQUEST_TIME";
        public const string FILE_DELETED = "FILE_DELETED";
        public const string SOS = "SOS";

        ///Pull event (FTU)
        public const string APP_INSTALL = "APP_INSTALL";
        /// <summary>
        /// SONG_PLAYED_LONG, SONG_COMPLETED and SONG_ENDED are separate names, so one playback may
        /// report several of them; keep the values distinct so they stay separable.
        /// </summary>
        public const string SONG_PLAYED_LONG = "SONG_PLAYED_LONG";
        public const string SONG_COMPLETED = "SONG_COMPLETED";
        public const string SONG_ENDED = "SONG_ENDED";
    }
}
