/*
 * Holds one AudioPlayerService in a static field, made on the first read of Current and shared by
 * every PlaylistHolder; ClearPlaylist drops it so the next read builds a fresh service.
 */
using System.Runtime.InteropServices.WindowsRuntime;
using DataBaseManager;
using DataBaseManager.HelperClass;
using Windows.Foundation;
using Windows.Media;
using Windows.Media.Playback;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI.Xaml;
using Newtonsoft.Json;
using Windows.Foundation.Collections;

namespace JalleVik.BackgroundAudioTask
{
   internal sealed class PlaylistHolder
    {
        static AudioPlayerService instance;

        public AudioPlayerService Current
        {
            get
            {
                if (instance == null)
                {
                    instance = new AudioPlayerService();
                }
                return instance;
            }
        }

        public void ClearPlaylist()
        {
            instance = null;
        }
    }
}
