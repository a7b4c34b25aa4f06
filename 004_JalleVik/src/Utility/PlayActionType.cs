using System.Collections.Generic;

namespace JalleVik.Utility
{
    /// <summary>
    /// Keys of the player's messages. PlaySong to PlayRadio are commands sent to the Player
    /// through App.ExecutePlayerAction; Play to LanguageChanged are what the Player reports back
    /// through PlaylistChanged.
    /// </summary>
    public enum PlayActionType
    {
        PlaySong,
        PlaySongs,
        PlaySongNow,
        ChangeSong,
        PlayPause,
        Next,
        Previous,
        UpdateSongList,
        Clear,
        RemoveSong,
        RemoveAllSong,
        UpdateTrack,
        PlayRadio,
        Play,
        Pause,
        Prepare,
        InternetError,
        SongNotExist,
        ShowMiniPlayer,
        LanguageChanged
    }

    /// <summary>
    /// Builds the player commands that need no other data than a song id.
    /// </summary>
    public static class PlayerActionHelper
    {
        public static KeyValuePair<PlayActionType, object> Next()
        {
            return new KeyValuePair<PlayActionType, object>(PlayActionType.Next, null);
        }

        public static KeyValuePair<PlayActionType, object> Previous()
        {
            return new KeyValuePair<PlayActionType, object>(PlayActionType.Previous, null);
        }

        public static KeyValuePair<PlayActionType, object> ChangeSong(string id)
        {
            return new KeyValuePair<PlayActionType, object>(PlayActionType.ChangeSong, id);
        }
    }
}
